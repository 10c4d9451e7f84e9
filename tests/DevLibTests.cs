/*
 * Covers the bundle helpers: a BundleConfig filled from XML nodes or by XmlSerializer,
 * ApplicationData equality, OS details read from the registry, and an extension scanner that
 * searches per-user profile folders and a registry key. Load and Config turn one small document
 * into a BundleConfig from its BundleConfig, Pages and Form nodes. The assembly attribute turns
 * off parallel runs for every test in this assembly, since tests change environment variables, the
 * registry and the default web proxy.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using DevLib.BrowserExtensions;
using DevLib.Model;
using DevLib.Utilities;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DevLibTests
{
    private static XmlDocument Load(string xml)
    {
        var document = new XmlDocument();
        document.LoadXml(xml);
        return document;
    }

    private static BundleConfig Config(XmlDocument document)
    {
        return new BundleConfig(
            document.SelectSingleNode("//BundleConfig"),
            (XmlElement)document.SelectSingleNode("//Pages"),
            (XmlElement)document.SelectSingleNode("//Form"));
    }

    [Fact]
    public void BundleConfig_FillsPropertiesFromAttributesAndListsLeftButtons()
    {
        // Attribute text is converted by type: 'true' to bool, '3' to int and 'popup' to
        // BundleTypeEnum.PopUp despite the case difference. The unmapped attribute is ignored
        // without error.
        var config = Config(Load(
            "<B><BundleConfig BundleId='b-7' IsSuite='true' OfferPageIndex='3' BundleType='popup' Unmapped='x' />" +
            "<Pages /><Form Text='Title'><Element Name='pnlButtons'>" +
            "<Element Name='btnCancel' Left='4' /><Element Name='btnNext' /><Element Name='lblInfo' Left='9' />" +
            "</Element></Form></B>"));

        Assert.Equal("b-7", config.BundleId);
        Assert.True(config.IsSuite);
        Assert.Equal(3, config.OfferPageIndex);
        Assert.Equal(BundleTypeEnum.PopUp, config.BundleType);
        // No attribute sets this value, so true is its default.
        Assert.True(config.RequireInternetConnection);
        // Only btnCancel is listed: btnNext has no Left, and lblInfo is not taken even though it
        // has one.
        Assert.Equal(new[] { "btnCancel" }, config.FormButtonsWithLeftPosition);
    }

    [Fact]
    public void BundleConfig_FormWithoutExactlyOneButtonPanelHasNoLeftButtons()
    {
        const string button = "<Element Name='pnlButtons'><Element Name='btnCancel' Left='4' /></Element>";
        // Two pnlButtons panels, or none, both yield an empty list.
        Assert.Empty(Config(Load("<B><BundleConfig /><Pages /><Form>" + button + button + "</Form></B>")).FormButtonsWithLeftPosition);
        Assert.Empty(Config(Load("<B><BundleConfig /><Pages /><Form /></B>")).FormButtonsWithLeftPosition);
    }

    [Fact]
    public void XmlElements_TakesFormTextAsAppTitleAndThePages()
    {
        var document = Load("<B><Pages /><Form Text='Setup Wizard' /></B>");
        // The setter gets Pages before Form, yet the getter returns Form first, and AppTitle comes
        // from the Form's Text attribute.
        var config = new BundleConfig { XmlElements = document.DocumentElement.ChildNodes.Cast<XmlElement>().ToArray() };

        Assert.Equal("Setup Wizard", config.AppTitle);
        Assert.Equal(new[] { "Form", "Pages" }, config.XmlElements.Select(e => e.Name));

        var serializer = new XmlSerializer(typeof(BundleConfig));
        // Deserializing fills the attributes and takes AppTitle from the Form child; serializing
        // again must write the Pages element back out.
        var loaded = (BundleConfig)serializer.Deserialize(new StringReader("<BundleConfig BundleId='b-7' SignBundle='true'><Form Text='Setup Wizard' /><Pages /></BundleConfig>"));
        Assert.Equal("b-7", loaded.BundleId);
        Assert.True(loaded.SignBundle);
        Assert.Equal("Setup Wizard", loaded.AppTitle);
        var saved = new StringWriter();
        serializer.Serialize(saved, loaded);
        Assert.Contains("<Pages />", saved.ToString());
    }

    [Fact]
    public void ApplicationData_DistinctIgnoresCaseAndAcceptsNullNames()
    {
        var apps = new[]
        {
            new ApplicationData { DisplayName = "Chrome" },
            new ApplicationData { DisplayName = "chrome" },
            new ApplicationData(),
            new ApplicationData(),
        };

        // Default equality ignores DisplayName case and treats two null names as equal, which
        // leaves two groups. ApplicationData also serves as its own equality comparer, and the
        // named item differs from the unnamed one.
        Assert.Equal(2, apps.Distinct().Count());
        Assert.Equal(2, apps.Distinct(new ApplicationData()).Count());
        Assert.False(apps[0].Equals(apps[2]));
    }

    [Fact]
    public void OSData_Current_ReadsTheRegistry()
    {
        // Writes the values that OSData.Current reads, which needs write access to the machine
        // hive. Build comes from CurrentBuild, and the bit string is X64 or X86 according to
        // Environment.Is64BitOperatingSystem.
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows NT\CurrentVersion"))
        {
            key.SetValue("ProductName", "Test OS 11");
            key.SetValue("CurrentBuild", "22631");
        }

        OSData os = OSData.Current;

        Assert.Equal("Test OS 11", os.ProductName);
        Assert.Equal("22631", os.Build);
        Assert.Equal(Environment.Is64BitOperatingSystem ? OSData.X64 : OSData.X86, os.OsBitAsString);
    }

    [Fact]
    public void ExtensionScanner_FindsChromeFirefoxAndInternetExplorerExtensions()
    {
        // Both XDG roots point into one temporary home, where the profile trees built below are
        // expected to be found.
        string home = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(home, "data"));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, "config"));
        const string ieKey = @"Software\Microsoft\Internet Explorer\Extensions\{0F1E2D3C-test}";
        try
        {
            string chrome = Path.Combine(home, "data", "Google", "Chrome", "User Data");
            Directory.CreateDirectory(Path.Combine(chrome, "Profile 2", "Extensions", "chromeextid"));
            // 'Local State' names Profile 2 as last used, and the extension folder sits inside
            // that profile.
            File.WriteAllText(Path.Combine(chrome, "Local State"), "{\"profile\": {\"last_used\": \"Profile 2\"}}");
            string firefox = Path.Combine(home, "config", "Mozilla", "Firefox");
            Directory.CreateDirectory(Path.Combine(firefox, "Profiles", "x.default", "extensions"));
            // The [General] section carries a Path that leads nowhere; the extension sits under
            // Profile0's path, so that is the path to follow.
            File.WriteAllText(Path.Combine(firefox, "profiles.ini"), "[General]\nPath=wrong\n[Profile0]\nName=default\nPath=Profiles/x.default\n");
            File.WriteAllText(Path.Combine(firefox, "Profiles", "x.default", "extensions.json"), "{}");
            File.WriteAllText(Path.Combine(firefox, "Profiles", "x.default", "extensions", "fox@ext.xpi"), "");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ieKey))
                key.SetValue("ButtonText", "IeButton");

            var scanner = new ExtensionScanner();
            // Ids match regardless of case: ChromeExtId finds the folder chromeextid, and iebutton
            // finds the ButtonText IeButton.
            Assert.True(scanner.IsExtensionInstalled("ChromeExtId", true));
            Assert.True(scanner.IsExtensionInstalled("fox@ext.xpi"));
            Assert.True(scanner.IsExtensionInstalled("iebutton"));
            Assert.False(scanner.IsExtensionInstalled("unknown"));

            Directory.CreateDirectory(Path.Combine(chrome, "Profile 2", "Extensions", "newext"));
            // Without true the earlier scan result is reused, so the new folder is missed until a
            // rescan is asked for.
            Assert.False(scanner.IsExtensionInstalled("newext"));
            Assert.True(scanner.IsExtensionInstalled("newext", true));
        }
        finally
        {
            Registry.LocalMachine.DeleteSubKeyTree(ieKey, false);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Directory.Delete(home, true);
        }
    }
}
