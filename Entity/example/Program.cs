using System;
using System.IO;
using Entity;

namespace EntityExample
{
    /// <summary>
    /// Points SystemEntity.MainPath at the folder given on the command line, prints PathJudge's
    /// class of each file in it, then encrypts its page configs (*config.xml) with Keycrypt.jiami.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1 || !Directory.Exists(args[0]))
            {
                Console.WriteLine("usage: EntityExample.exe <folder>");
                return 1;
            }
            SystemEntity.MainPath = Path.GetFullPath(args[0]);
            Console.WriteLine("MainPath " + SystemEntity.MainPath + ", SavePath " + SystemEntity.SavePath);
            foreach (string file in Directory.GetFiles(SystemEntity.MainPath, "*", SearchOption.AllDirectories))
            {
                Console.WriteLine(PathJudge.Judge(file) + "\t" + file);
            }
            Keycrypt.jiami();
            Console.WriteLine("page configs encrypted with Keycrypt.jiami");
            return 0;
        }
    }
}
