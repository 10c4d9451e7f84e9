/*
 * Loads the XML file named by the first argument and builds a BundleConfig from its BundleConfig,
 * Pages and Form nodes. It then prints a few config values, whether the extension whose id is the
 * second argument is installed, and the OS product name and bitness.
 */
using System;
using System.Xml;
using DevLib.BrowserExtensions;
using DevLib.Model;

namespace DevLibExample
{
    /// <summary>
    /// Usage: DevLibExample.exe BUNDLE_CONFIG.xml EXTENSION_ID
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var document = new XmlDocument();
            // Both args[0] and args[1] are read without checks, so a run with fewer than two
            // arguments throws.
            document.Load(args[0]);
            // SelectSingleNode gives null when no node matches, and casting that null to
            // XmlElement gives null rather than throwing.
            var config = new BundleConfig(
                document.SelectSingleNode("//BundleConfig"),
                (XmlElement)document.SelectSingleNode("//Pages"),
                (XmlElement)document.SelectSingleNode("//Form"));

            Console.WriteLine("BundleId: " + config.BundleId);
            Console.WriteLine("AppName: " + config.AppName);
            Console.WriteLine("BundleType: " + config.BundleType);
            Console.WriteLine("FormButtonsWithLeftPosition: " + string.Join(", ", config.FormButtonsWithLeftPosition));
            Console.WriteLine("Extension " + args[1] + " installed: " + new ExtensionScanner().IsExtensionInstalled(args[1]));

            OSData os = OSData.Current;
            Console.WriteLine("ProductName: " + os.ProductName);
            Console.WriteLine("OsBit: " + os.OsBitAsString);
        }
    }
}
