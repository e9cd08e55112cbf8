// Stand-in for the player's DirectShow camera capture (CapDevice, FilterInfo, CapPlayer and
// IBaseFilter), whose device isn't here. It is compiled into EasySign.exe and offers one
// stand-in device, whose player shows a plain generated frame. IBaseFilter is only declared.
using System;
using System.Windows;
using System.Windows.Media;

namespace EasySign
{
    public class FilterInfo
    {
        public string MonikerString { get; set; }
    }

    public class CapDevice
    {
        /// <summary>
        /// The capture devices found: the one stand-in device.
        /// </summary>
        public static FilterInfo[] DeviceMonikes
        {
            get { return new FilterInfo[] { new FilterInfo { MonikerString = "@stand-in:camera" } }; }
        }
    }

    /// <summary>
    /// Shows the frames of the device named by the moniker string: here one plain generated frame.
    /// </summary>
    public class CapPlayer : FrameworkElement, IDisposable
    {
        public CapPlayer(string monikerString)
        {
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Brushes.DimGray, new Pen(Brushes.White, 4), new Rect(RenderSize));
        }

        public void Dispose()
        {
        }
    }

    public interface IBaseFilter
    {
    }
}
