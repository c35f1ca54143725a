/*
 * Control lamp that loops a WAV warning sound while lit. The constructor opens a reader on a fixed
 * file below the simulator's program data path. Setting On to true starts the loop and any other
 * value stops it, while pressing the template's volume dial toggles the loop and its light
 * directly. The Volume property is mapped exponentially onto the player volume. That volume goes
 * to the player only after Loaded, together with VolumeChanged and the dirty notice.
 */
using System.IO;
using System.Windows;
using NAudio.Wave;
using OggPlayer;
using ZusiMeterGaugesLib.TheRailRunner;
using ZusiKlassenLib;
using System;

namespace ZusiMeterGaugesLib.Gauges;

/// <summary>
/// A ControlLamp that additionally plays an audio signal, if lit (emulating the "Melder SiFa" for the ICE)
/// </summary>
public class SoundedMelderSifa : ControlLamp
{
    #region Fields
    private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(typeof(SoundedMelderSifa));

    private VolumeDial _volDial;

    private readonly string _sifaPath;
    /// <summary>
    /// Stays null when the file is missing or opening it throws; every loop started later wraps
    /// this one reader.
    /// </summary>
    private readonly WaveFileReader _sifaReader;

    private bool _loaded;
    #endregion

    #region Dependency properties
    public static readonly DependencyProperty VolumeProperty;
    #endregion

    #region Events
    public event EventHandler VolumeChanged;
    #endregion

    #region Computed properties
    /// <summary>
    /// Matches the mapping of Volume's default 0.5, (e^0.5 − 1)/(e − 1) ≈ 0.378, since WPF runs no
    /// change callback for a default value.
    /// </summary>
    private double _volume = (Math.Exp(0.5) - 1) / (Math.E - 1);

    [System.ComponentModel.Category("Instrument")]
    public double Volume
    {
        get { return (double)base.GetValue(VolumeProperty); }
        set { base.SetValue(VolumeProperty, value); }
    }
    #endregion

    #region Construction & Initialization
    static SoundedMelderSifa()
    {
        VolumeProperty = DependencyProperty.Register(nameof(Volume), typeof(double), typeof(SoundedMelderSifa),
            new PropertyMetadata(0.5, OnVolumeChanged));

        // Override default Style
        DefaultStyleKeyProperty.OverrideMetadata(typeof(SoundedMelderSifa),
            new FrameworkPropertyMetadata(typeof(SoundedMelderSifa)));

        // Register new On behavior (playing the sound loop if On)
        OnProperty.AddOwner(typeof(SoundedMelderSifa), new PropertyMetadata(false, OnOnChanged));
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public SoundedMelderSifa()
    {
        _sifaPath = Zusi.DataPath[DataPathType.Program] + @"RollingStock\Deutschland\Gemeinsame_Daten\Generische_Sounds\Sifa\Sifa.wav";
        // A missing file leaves the reader null without logging anything.
        if (File.Exists(_sifaPath))
        {
            try
            {
                _sifaReader = new WaveFileReader(_sifaPath);
            }
            catch (Exception e)
            {
                // Without the reader the lamp stays silent; the cause is logged.
                _log.Error(e.Message);
            }
        }

        // Notify control that it's loaded so that on volume changed no sound is played but user
        // directive (clicking the lamp) is chosen
        Loaded += (s, e) => _loaded = true;
    }
    #endregion

    #region Event Invocations
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        if (Template != null)
        {
            _volDial = Template.FindName("PART_VolumeDial", this) as VolumeDial;
            _volDial.PushedChanged += VolDial_PushedChanged;
        }
    }

    private static void OnOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as SoundedMelderSifa)?.OnOnChanged((bool?)e.NewValue);
    }

    private void OnOnChanged(bool? value)
    {
        try
        {
            if (value == true)
            {
                // The player gets the mapped _volume, not Volume itself.
                OggSoundPlayer.PlaySoundLoop(new LoopStream(_sifaReader), _volume);
            }
            else
            {
                OggSoundPlayer.StopSoundLoop();
            }
        }
        catch (Exception e)
        {
            _log.Error(e.Message);
        }
    }

    private static void OnVolumeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as SoundedMelderSifa).OnVolumeChanged((double)e.NewValue);
    }

    private void OnVolumeChanged(double value)
    {
        // Exponential conversion of the dial value into a volume
        _volume = (Math.Exp(value) - 1) / (Math.E - 1);

        // Before Loaded, e.g. when Volume is set from markup, only _volume is stored, and the next
        // loop start uses it.
        if (_loaded)
        {
            OggSoundPlayer.SetVolume((float)_volume);

            VolumeChanged?.Invoke(this, EventArgs.Empty);
            OnDirty();
        }
    }
    #endregion

    #region Event Handlers
    private void VolDial_PushedChanged(object sender, PushedChangedEventArgs e)
    {
        if (e.Pushed)
        {
            // Only the press toggles the sound; the release carries false and is ignored. The
            // light is flipped first so that its new state picks start or stop. The On property is
            // not changed here.
            _volDial.IsLit = !_volDial.IsLit;

            try
            {
                if (_volDial.IsLit)
                {
                    OggSoundPlayer.PlaySoundLoop(new LoopStream(_sifaReader), _volume);
                }
                else
                {
                    OggSoundPlayer.StopSoundLoop();
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
            }
        }
    }
    #endregion
}
