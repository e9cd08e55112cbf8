/*
 * Moves font settings between a WPF TextBox and a Windows Forms FontDialog by way of two plain
 * holder types. GetWpfFont and GetWin32Font read the current settings out of a control. The two
 * Convert methods translate between WPF units and flags and System.Drawing ones, and SetWin32Font
 * and SetWpfFont write a result back into a control. Chaining read, convert and set in that order
 * lets the dialog open with the text box's font and lets the user's choice be applied back to the
 * text box.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using WpfFont = Editor.WpfFontStyle;
using Win32Font = Editor.Win32FontStyle;

namespace Editor
{
    /// <summary>
    /// Font settings in System.Drawing terms, as read from and written to a FontDialog; Family
    /// stays null until set, and Style holds combinable flags.
    /// </summary>
    public class Win32FontStyle
    {
        public System.Drawing.FontFamily Family { get; set; } = null;
        public float Size { get; set; } = default;
        public System.Drawing.FontStyle Style { get; set; } = default;
        public System.Drawing.Color FontColor { get; set; } = default;
    }

    /// <summary>
    /// Font settings in WPF terms, as read from and written to a text box. Family and TDC stay
    /// null until set.
    /// </summary>
    public class WpfFontStyle
    {
        public System.Windows.Media.FontFamily Family { get; set; } = null;
        public double Size { get; set; } = default;
        public System.Windows.FontStyle Style { get; set; } = default;
        public System.Windows.FontWeight Weight { get; set; } = default;
        public System.Windows.Media.Color FontColor { get; set; } = default;
        public TextDecorationCollection TDC { get; set; } = null;
    }

    public class Win32AndWpfFontStyle
    {
        /// <summary>
        /// Returns a new holder even for null input, with every property left at its default in
        /// that case; otherwise Family must be non-null, since its Source is read.
        /// </summary>
        public static Win32FontStyle Convert2Win32Font(WpfFontStyle _wpfFont)
        {
            Win32FontStyle win32FontStyle = new Win32FontStyle();
            if (_wpfFont != null)
            {
                win32FontStyle.Family = new System.Drawing.FontFamily(_wpfFont.Family.Source);
                // The dialog measures in points (1/72 inch), WPF in 1/96 inch.
                win32FontStyle.Size = (float)(_wpfFont.Size * 72 / 96);
                // Channels are copied one to one, alpha included, so transparency carries over.
                win32FontStyle.FontColor = System.Drawing.Color.FromArgb(
                    _wpfFont.FontColor.A,
                    _wpfFont.FontColor.R,
                    _wpfFont.FontColor.G,
                    _wpfFont.FontColor.B
                    );
                // Only an exact Bold weight is carried over; it is assigned rather than OR'd
                // because Style still holds its default Regular here, and the later flags are
                // added on top of it.
                if (_wpfFont.Weight == FontWeights.Bold)
                {
                    win32FontStyle.Style = System.Drawing.FontStyle.Bold;
                }

                // Only Italic maps across; any other WPF style leaves the flag unset.
                if (_wpfFont.Style == FontStyles.Italic)
                {
                    win32FontStyle.Style |= System.Drawing.FontStyle.Italic;
                }

                if (_wpfFont.TDC != null && _wpfFont.TDC.Count > 0)
                {
                    foreach (TextDecoration item in _wpfFont.TDC)
                    {
                        // Each decoration is compared with == against the first entry of a
                        // predefined collection; a WPF baseline line maps to the Underline flag,
                        // the mirror of what Convert2WpfFont does.
                        if (item == TextDecorations.Strikethrough[0])
                        {
                            win32FontStyle.Style |= System.Drawing.FontStyle.Strikeout;
                        }
                        if (item == TextDecorations.Baseline[0])
                        {
                            win32FontStyle.Style |= System.Drawing.FontStyle.Underline;
                        }
                    }
                }

                return win32FontStyle;
            }
            return win32FontStyle;
        }

        /// <summary>
        /// Null input yields an all-default holder; otherwise Family must be non-null because its
        /// Name is read.
        /// </summary>
        public static WpfFontStyle Convert2WpfFont(Win32FontStyle _win32Font)
        {
            WpfFontStyle wpfFontStyle = new WpfFontStyle();
            if (_win32Font != null)
            {
                wpfFontStyle.Family = new System.Windows.Media.FontFamily(_win32Font.Family.Name);
                wpfFontStyle.FontColor = System.Windows.Media.Color.FromArgb(
                    _win32Font.FontColor.A, 
                    _win32Font.FontColor.R,
                    _win32Font.FontColor.G, 
                    _win32Font.FontColor.B
                    );
                // Points back to 1/96-inch units, for example 12 points becomes 12 * 96 / 72 = 16.
                wpfFontStyle.Size = _win32Font.Size * 96 / 72;

                if ((_win32Font.Style & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
                {
                    wpfFontStyle.Style = FontStyles.Italic;
                }

                if ((_win32Font.Style & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
                {
                    wpfFontStyle.Weight = FontWeights.Bold;
                }

                // The collection is always created, so after this conversion TDC is never null,
                // only possibly empty.
                TextDecorationCollection TDCollection = new TextDecorationCollection();
                if ((_win32Font.Style & System.Drawing.FontStyle.Strikeout) == System.Drawing.FontStyle.Strikeout)
                {
                    TDCollection.Add(TextDecorations.Strikethrough);
                }

                if ((_win32Font.Style & System.Drawing.FontStyle.Underline) == System.Drawing.FontStyle.Underline)
                {
                    TDCollection.Add(TextDecorations.Baseline);
                }
                wpfFontStyle.TDC = TDCollection;
                return wpfFontStyle;
            }
            return wpfFontStyle;
        }

        /// <summary>
        /// get win32 font from fontdialog
        /// </summary>
        public static Win32FontStyle GetWin32Font(System.Windows.Forms.FontDialog _dialog)
        {
            if (_dialog != null)
            {
                Win32FontStyle win32FontStyle = new Win32FontStyle();
                win32FontStyle.FontColor = _dialog.Color;
                win32FontStyle.Family = _dialog.Font.FontFamily;
                // Size is taken as the dialog font reports it, with no scaling; Convert2WpfFont
                // does the unit change.
                win32FontStyle.Size = _dialog.Font.Size;
                win32FontStyle.Style = _dialog.Font.Style;
                return win32FontStyle;
            }
            // The method name is passed as the exception's parameter name.
            throw new ArgumentNullException("Win32AndWpfFontStyle.GetWin32Font(FontDialog)");
        }

        /// <summary>
        /// set fontdialog from win32 font
        /// </summary>
        public static void SetWin32Font(System.Windows.Forms.FontDialog _dialog, Win32FontStyle _win32Font)
        {
            // Nothing is null-checked here: the dialog, the holder and its Family must all be
            // non-null for the new Font to be built.
            _dialog.Font = new System.Drawing.Font(_win32Font.Family, _win32Font.Size, _win32Font.Style);
            _dialog.Color = _win32Font.FontColor;
        }

        /// <summary>
        /// get wpf font from textbox
        /// </summary>
        public static WpfFontStyle GetWpfFont(TextBox _textBox)
        {
            if (_textBox != null)
            {
                WpfFontStyle wpfFontStyle = new WpfFontStyle();
                wpfFontStyle.Family = _textBox.FontFamily;
                // The foreground must be a SolidColorBrush; any other brush type makes this cast
                // throw.
                wpfFontStyle.FontColor = ((System.Windows.Media.SolidColorBrush)_textBox.Foreground).Color;
                wpfFontStyle.Size = _textBox.FontSize;
                wpfFontStyle.Style = _textBox.FontStyle;
                wpfFontStyle.Weight = _textBox.FontWeight;
                wpfFontStyle.TDC = _textBox.TextDecorations;
                return wpfFontStyle;
            }
            throw new ArgumentNullException("Win32AndWpfFontStyle.GetWpfFont(TextBox)");
        }

        /// <summary>
        /// set textbox from wpf font
        /// </summary>
        public static void SetWpfFont(TextBox _textBox, WpfFontStyle _wpfFont)
        {
            _textBox.FontSize = _wpfFont.Size;
            _textBox.FontFamily = _wpfFont.Family;
            _textBox.FontStyle = _wpfFont.Style;
            _textBox.FontWeight = _wpfFont.Weight;
            _textBox.TextDecorations = _wpfFont.TDC;
            // A fresh brush is built from the stored color, the inverse of the cast in GetWpfFont.
            _textBox.Foreground = new System.Windows.Media.SolidColorBrush(_wpfFont.FontColor);
        }
    }
}
