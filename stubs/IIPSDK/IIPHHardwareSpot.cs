// Stand-in for IIPHHardwareSpot of the maker's SDK (IIPSDK.dll): the check for the maker's touch
// frame, a device that isn't here, so it always answers false.
using System.Windows;

namespace IIPSDK
{
    public class IIPHHardwareSpot
    {
        public bool isEasyMeetingFrame(Window window)
        {
            return false;
        }
    }
}
