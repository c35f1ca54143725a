/*
 * Keeps a nullable Version in sync with four nullable ushort part properties that a template can
 * bind to. Writing Value splits it into Major, Minor, Build and Revision, and writing a part
 * rebuilds Value from the parts. Both directions run under the _ignoreVersChange guard, so the
 * write each one makes to the other side does not bounce back.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Solnetro.ControlsKit;

/// <summary>Control for editing a <see cref="Version"/> value by its components.</summary>
public class VersionEditor : Control
{
	/// <summary>
	/// Set while either direction is writing, so the property-changed callback that write triggers
	/// on the other side returns at once instead of looping back.
	/// </summary>
	private bool _ignoreVersChange;

	/// <summary>Identifies the <see cref="MinContentWidth"/> dependency property.</summary>
	public static readonly DependencyProperty MinContentWidthProperty =
		DependencyProperty.Register(nameof(MinContentWidth), typeof(double), typeof(VersionEditor), new PropertyMetadata(0d));

	/// <summary>Identifies the <see cref="Value"/> dependency property.</summary>
	public static readonly DependencyProperty ValueProperty =
		DependencyProperty.Register(nameof(Value), typeof(Version), typeof(VersionEditor), new PropertyMetadata(null, OnValueChanged));

	/// <summary>
	/// A part is null when it is empty, as happens after Value is set to null.
	/// </summary>
	internal static readonly DependencyProperty MajorProperty =
		DependencyProperty.Register(nameof(Major), typeof(ushort?), typeof(VersionEditor), new PropertyMetadata(null, OnMajorChanged));

	internal static readonly DependencyProperty MinorProperty =
		DependencyProperty.Register(nameof(Minor), typeof(ushort?), typeof(VersionEditor), new PropertyMetadata(null, OnMinorChanged));

	internal static readonly DependencyProperty BuildProperty =
		DependencyProperty.Register(nameof(Build), typeof(ushort?), typeof(VersionEditor), new PropertyMetadata(null, OnBuildChanged));

	internal static readonly DependencyProperty RevisionProperty =
		DependencyProperty.Register(nameof(Revision), typeof(ushort?), typeof(VersionEditor), new PropertyMetadata(null, OnRevisionChanged));

	/// <summary>Minimal width of the content.</summary>
	public double MinContentWidth
	{
		get => (double)GetValue(MinContentWidthProperty);
		set => SetValue(MinContentWidthProperty, value);
	}

	/// <summary>The edited version.</summary>
	public Version? Value
	{
		get => (Version?)GetValue(ValueProperty);
		set => SetValue(ValueProperty, value);
	}

	internal ushort? Major
	{
		get => (ushort?)GetValue(MajorProperty);
		set => SetValue(MajorProperty, value);
	}

	internal ushort? Minor
	{
		get => (ushort?)GetValue(MinorProperty);
		set => SetValue(MinorProperty, value);
	}

	internal ushort? Build
	{
		get => (ushort?)GetValue(BuildProperty);
		set => SetValue(BuildProperty, value);
	}

	internal ushort? Revision
	{
		get => (ushort?)GetValue(RevisionProperty);
		set => SetValue(RevisionProperty, value);
	}

	static VersionEditor()
	{
		// Points the default style key at this type, so the control picks up its own theme style
		// and template.
		DefaultStyleKeyProperty.OverrideMetadata(typeof(VersionEditor), new FrameworkPropertyMetadata(typeof(VersionEditor)));
	}

	private static void OnMajorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (d is VersionEditor editor)
			editor.AssembleVersion((ushort?)e.NewValue, editor.Minor, editor.Build, editor.Revision);
	}

	private static void OnMinorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (d is VersionEditor editor)
			editor.AssembleVersion(editor.Major, (ushort?)e.NewValue, editor.Build, editor.Revision);
	}

	private static void OnBuildChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (d is VersionEditor editor)
			editor.AssembleVersion(editor.Major, editor.Minor, (ushort?)e.NewValue, editor.Revision);
	}

	private static void OnRevisionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (d is VersionEditor editor)
			editor.AssembleVersion(editor.Major, editor.Minor, editor.Build, (ushort?)e.NewValue);
	}

	private void AssembleVersion(ushort? major, ushort? minor, ushort? build, ushort? revision)
	{
		if (_ignoreVersChange)
			return;

		try
		{
			_ignoreVersChange = true;
			// Empty parts count as zero, so Major 2 with the rest null gives 2.0.0.0. Empty parts
			// therefore never produce a null Value; only setting Value itself to null does.
			Value = new Version(major.GetValueOrDefault(), minor.GetValueOrDefault(), build.GetValueOrDefault(), revision.GetValueOrDefault());
		}
		finally
		{
			_ignoreVersChange = false;
		}
	}

	/// <summary>
	/// The metadata requires a static callback, so this one forwards to the instance overload and
	/// ignores objects that are not a VersionEditor.
	/// </summary>
	private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		=> (d as VersionEditor)?.OnValueChanged((Version?)e.NewValue);

	private void OnValueChanged(Version? value)
	{
		if (_ignoreVersChange)
			return;

		try
		{
			_ignoreVersChange = true;
			// Clearing the four parts fires their callbacks, but the guard keeps AssembleVersion
			// from turning them back into 0.0.0.0.
			if (value is null)
			{
				Major = null;
				Minor = null;
				Build = null;
				Revision = null;
			}
			else
			{
				Major = (ushort)value.Major;
				Minor = (ushort)value.Minor;
				// A part the version lacks (-1) shows empty.
				Build = value.Build < 0 ? null : (ushort)value.Build;
				Revision = value.Revision < 0 ? null : (ushort)value.Revision;
			}
		}
		finally
		{
			_ignoreVersChange = false;
		}
	}
}
