/*
 * Wraps a WaveStream so that reads keep going past its end. When the source runs out, Read rewinds
 * it to zero and keeps filling the buffer, so the sound repeats without end. Format, Length and
 * Position pass straight through to the source.
 */
using NAudio.Wave;

namespace ZusiMeterGaugesLib.TheRailRunner
{
    public class LoopStream : WaveStream
    {
        private readonly WaveStream _source;

        public LoopStream(WaveStream source)
        {
            _source = source;
        }

        public override WaveFormat WaveFormat => _source.WaveFormat;

        public override long Length => _source.Length;

        public override long Position
        {
            get => _source.Position;
            set => _source.Position = value;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int total = 0;
            // Fills the whole request, joining the source's end and its start in one buffer if
            // needed.
            while (total < count)
            {
                int read = _source.Read(buffer, offset + total, count - total);
                // Zero bytes read means the source is at its end.
                if (read == 0)
                {
                    // An empty source would loop forever, so it ends the stream instead.
                    if (_source.Position == 0)
                        break;
                    // Rewinding lets the next loop pass read from the start of the source.
                    _source.Position = 0;
                }
                total += read;
            }
            return total;
        }
    }
}
