/*
 * The first argument, if given, becomes the device settings; each later argument is added as a
 * book if that file exists, otherwise deleted by that name.
 */
using System;
using System.IO;

class Program
{
    static void Main(string[] args)
    {
        IDevice.IDevice device = new CpToLoc.CpToLoc();
        if (args.Length == 0)
            device.initialize();
        else
            device.initialize(args[0]);
        Console.WriteLine(device.Name + ": " + device.Settings + " " + device.IsConnected);
        // Processing stops once IsConnected is false.
        for (int i = 1; i < args.Length && device.IsConnected; i++)
            if (File.Exists(args[i]))
                device.addBook(Path.GetFileName(args[i]), args[i]);
            else
                device.deleteBook(args[i]);
    }
}
