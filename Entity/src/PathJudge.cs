/*
 * Classifies a file name or path by its lower-cased ending into a numeric kind: 1 images, 2
 * videos, 3 names ending in config.xml, 4 .esd, 5 .rtf, 6 other .xml, 9 .eso, 10 .ehl, and 0
 * anything else.
 */
using System;

namespace Entity
{
    public class PathJudge
    {
        public static int Judge(string path) {
            // ToLower makes the match case-insensitive; a null path throws NullReferenceException.
            string tem=path.ToLower();
            if (tem.EndsWith(".jpg") || tem.EndsWith(".png")
                || tem.EndsWith(".bmp") || tem.EndsWith(".jpeg"))
            {
                return 1;
            }
            else if (tem.EndsWith(".avi") || tem.EndsWith(".wmv") ||
                tem.EndsWith(".mp4") || tem.EndsWith(".mpg") ||
                tem.EndsWith(".mpeg") || tem.EndsWith(".3gp") ||
                tem.EndsWith(".flv") || tem.EndsWith(".mkv")
                || tem.EndsWith(".rmvb") || tem.EndsWith(".rm")  ||
                tem.EndsWith(".mov"))
            {
                return 2;
            }
            else if (tem.EndsWith("config.xml"))
            {
                // This test comes before the plain .xml one, so any name ending in config.xml,
                // appconfig.xml for example, gets 3 rather than 6.
                return 3;
            }
            else if(tem.EndsWith(".esd")){
                return 4;
            }
            else if (tem.EndsWith(".rtf"))
            {
                return 5;
            }
            else if (tem.EndsWith(".xml"))
            {
                return 6;
            }
            else if (tem.EndsWith(".eso"))
            {
                return 9;
            }
            else if (tem.EndsWith(".ehl"))
            {
                return 10;
            }
            else{
                return 0;
            }
        }
    }
}
