/*
 * Stands in for the OggPlayer library: plays a one-shot Ogg Vorbis sound (decoded by NVorbis) and
 * one looped wave sound, both through NAudio's WinMM wave output.
 */
using System;
using System.IO;

using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using NVorbis;

namespace OggPlayer
{
    public static class OggSoundPlayer
    {
        private static WaveOut _loopOut;
        private static VolumeSampleProvider _loopVolume;

        /// <summary>
        /// Plays an Ogg Vorbis stream once, without waiting for its end.
        /// </summary>
        /// <param name="stream">The Ogg Vorbis data.</param>
        /// <param name="volume">Level from 0 to 1.</param>
        /// <param name="deviceNumber">Wave output device; -1 is the default device.</param>
        /// <param name="closeStream">Whether the stream is closed when playing ends.</param>
        public static void PlaySound(Stream stream, double volume, int deviceNumber, bool closeStream)
        {
            var reader = new VorbisReader(stream, closeStream);
            var output = new WaveOut { DeviceNumber = deviceNumber };
            output.Init(new VolumeSampleProvider(new VorbisSampleProvider(reader)) { Volume = (float)volume });
            output.PlaybackStopped += (s, e) =>
            {
                output.Dispose();
                reader.Dispose();
            };
            output.Play();
        }

        /// <summary>
        /// Plays a wave stream until <see cref="StopSoundLoop"/>, replacing a loop already playing.
        /// The stream itself repeats; it is not disposed here.
        /// </summary>
        public static void PlaySoundLoop(WaveStream stream, double volume)
        {
            StopSoundLoop();
            _loopVolume = new VolumeSampleProvider(stream.ToSampleProvider()) { Volume = (float)volume };
            _loopOut = new WaveOut();
            _loopOut.Init(_loopVolume);
            _loopOut.Play();
        }

        public static void StopSoundLoop()
        {
            _loopOut?.Dispose();
            _loopOut = null;
            _loopVolume = null;
        }

        /// <summary>
        /// Sets the level (0 to 1) of the loop that is playing.
        /// </summary>
        public static void SetVolume(float volume)
        {
            if (_loopVolume != null)
                _loopVolume.Volume = volume;
        }

        private sealed class VorbisSampleProvider : ISampleProvider
        {
            private readonly VorbisReader _reader;

            public VorbisSampleProvider(VorbisReader reader)
            {
                _reader = reader;
                WaveFormat = WaveFormat.CreateIeeeFloatWaveFormat(reader.SampleRate, reader.Channels);
            }

            public WaveFormat WaveFormat { get; }

            public int Read(Span<float> buffer) => _reader.ReadSamples(buffer);
        }
    }
}
