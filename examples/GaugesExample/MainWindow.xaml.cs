/*
 * Does the host's part for the gauges library: places the controls of the layout file in the
 * grid, feeds each registered gauge with the data of the simulator stand-in, passes the door
 * commands back to it and writes the layout back when a control changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Linq;

using ZusiFahrpultLib;
using ZusiMeterGaugesLib.Common;
using ZusiMeterGaugesLib.Components;
using ZusiMeterGaugesLib.GaugeTemplates;
using ZusiMeterGaugesLib.Interfaces;
using ZusiMeterGaugesLib.Managers;

namespace GaugesExample
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Written as the layout version; above 1.0, so that columns are not doubled on reading.
        /// </summary>
        private const string LayoutVersion = "1.2";

        /// <summary>
        /// Door knob notch to selector position, the reverse of the map in ComponentTueren.
        /// </summary>
        private static readonly StatusSeitenwahlschalter[] _sideSwitchPositions =
        {
            StatusSeitenwahlschalter.Mitte, StatusSeitenwahlschalter.Rechts,
            StatusSeitenwahlschalter.Beide, StatusSeitenwahlschalter.Links
        };

        private readonly string _layoutFile = Path.Combine(AppContext.BaseDirectory, "Layout.xml");
        private readonly SimulatorStandIn _simulator = new SimulatorStandIn();
        private readonly List<IGauge> _gauges = new List<IGauge>();
        private LayoutBackground _background;
        private bool _savePending;

        public MainWindow()
        {
            InitializeComponent();
            grid.AddHandler(GaugeEventsManager.RegisterGaugeEvent, new RoutedEventHandler(Gauge_Register));
            _simulator.FtdDataReceived += (s, e) => Dispatcher.InvokeAsync(() => _gauges.ForEach(g => g.SetFtdData(e)));
            _simulator.ProgDataReceived += (s, e) => Dispatcher.InvokeAsync(() => _gauges.ForEach(g => g.SetProgData(e)));
            Closed += (s, e) => _simulator.Dispose();
            LoadLayout();
        }

        private void LoadLayout()
        {
            var root = XDocument.Load(_layoutFile).Root;
            var ns = root.Name.Namespace;
            var version = float.Parse(root.Attribute("version").Value, CultureInfo.InvariantCulture);

            var background = root.Element(ns + "Background");
            if (background != null)
                _background = new LayoutBackground(background);
            else
            {
                // A layout without its own background starts from the user's default.
                _background = new LayoutBackground();
                _background.Initialize(BackgroundSettings.DefaultDialBackground);
            }
            SetBinding(BackgroundProperty, new Binding(nameof(LayoutBackground.Background)) { Source = _background });

            foreach (var x in root.Elements())
            {
                var template = GaugeTemplateFactory.CreateTemplate(ns, x, version);
                if (template?.GetGauge() is FrameworkElement control)
                {
                    Grid.SetColumn(control, template.Column);
                    Grid.SetRow(control, template.Row);
                    Grid.SetColumnSpan(control, template.SizeX);
                    Grid.SetRowSpan(control, template.SizeY);
                    ((IGaugeControl)control).Dirty += Control_Dirty;
                    grid.Children.Add(control);
                }
            }

            var children = grid.Children.Cast<UIElement>().ToList();
            for (var i = children.Max(c => Grid.GetColumn(c) + Grid.GetColumnSpan(c)); i > 0; i--)
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            for (var i = children.Max(c => Grid.GetRow(c) + Grid.GetRowSpan(c)); i > 0; i--)
                grid.RowDefinitions.Add(new RowDefinition());
        }

        private void SaveLayout()
        {
            using (var writer = XmlWriter.Create(_layoutFile, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("Layout");
                writer.WriteAttributeString("version", LayoutVersion);
                _background.Save(writer);
                foreach (FrameworkElement control in grid.Children)
                {
                    GaugeTemplateBase.GetGaugeTemplate(control)
                        .Save(writer, (IGaugeControl)control, Grid.GetColumn(control), Grid.GetRow(control));
                }
                writer.WriteEndElement();
            }
        }

        private void Subscribe(IGauge gauge)
        {
            _simulator.Subscribe(gauge.GetAdditionalIDs().Append(gauge.FtdID), gauge.GetProgIDs());
        }

        /// <summary>
        /// Every gauge raises the event when it is loaded, also the ones inside a compound control.
        /// </summary>
        private void Gauge_Register(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is IGauge gauge && !_gauges.Contains(gauge))
            {
                _gauges.Add(gauge);
                Subscribe(gauge);
                if (gauge is ComponentTueren tueren)
                {
                    tueren.DoorButton += Tueren_DoorButton;
                    tueren.DoorSideSwitchPositionChanged += Tueren_DoorSideSwitchPositionChanged;
                }
            }
        }

        /// <summary>
        /// A changed setting may also change the ids a gauge needs. Controls raise Dirty before the
        /// change has reached their device, so the work waits below loading and binding, done once
        /// for all the Dirty events raised until then.
        /// </summary>
        private void Control_Dirty(object sender, EventArgs e)
        {
            if (_savePending)
                return;
            _savePending = true;
            Dispatcher.InvokeAsync(() =>
            {
                _savePending = false;
                _gauges.ForEach(Subscribe);
                SaveLayout();
            }, DispatcherPriority.Background);
        }

        private void Tueren_DoorButton(object sender, DoorButtonEventArgs e)
        {
            if (e.ButtonType == DoorButtonType.DoorRelease)
                _simulator.DoorRelease(e.IsPressed);
            else
                _simulator.ForceClosing(e.IsPressed);
        }

        private void Tueren_DoorSideSwitchPositionChanged(object sender, DoorSideSwitchPositionEventArg e)
        {
            _simulator.SetSeitenwahlschalter(_sideSwitchPositions[e.DesiredPosition]);
        }
    }
}
