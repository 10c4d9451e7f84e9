using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.Serialization;
using System.Xml;
using DevLib.Utilities;
using Microsoft.Win32;

namespace DevLib.Model
{
    /// <summary>
    /// To Check Antivirus
    /// </summary>
    public class AntiVirusData
    {
        public string ProductName { get; set; }

        public string State { get; set; }
        public string CompanyName { get; set; }
    }

    /// <summary>
    /// To Get Any Application Data
    /// </summary>
    public class ApplicationData : IEqualityComparer<ApplicationData>
    {
        /// <summary>
        /// Gets or sets the name of the application.
        /// </summary>
        /// <value>The name of the application.</value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the display version.
        /// </summary>
        /// <value>The display version.</value>
        public string DisplayVersion { get; set; }

        /// <summary>
        /// Gets or sets the install date.
        /// </summary>
        /// <value>The install date.</value>
        public string InstallDate { get; set; }

        /// <summary>
        /// Gets or sets the install location of the application.
        /// </summary>
        public string InstallLocation { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if ((this == null) || (obj == null))
            {
                return false;
            }

            ApplicationData target = obj as ApplicationData;
            if (target == null)
            {
                return false;
            }

            return string.Equals(
                DisplayName,
                target.DisplayName,
                StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Hash function.
        /// </summary>
        /// <returns>
        ///  A hash code for the current <see cref="System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            if (this == null)
            {
                return 0;
            }

            return StringComparer.OrdinalIgnoreCase.GetHashCode(DisplayName ?? string.Empty);
        }

        /// <summary>
        /// IEqualityComparer.Equals implmentation.
        /// </summary>
        /// <param name="x">Left operand to check.</param>
        /// <param name="y">Right operand to check.</param>
        /// <returns>
        /// true if the specified objects are equal; otherwise, false.
        /// </returns>
        public bool Equals(ApplicationData x, ApplicationData y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if ((x == null) || (y == null))
            {
                return false;
            }

            return string.Equals(x.DisplayName, y.DisplayName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// IEqualityComparer.GetHashCode implmentation.
        /// </summary>
        /// <param name="obj">Object to evaluate.</param>
        /// <returns>Hash code based on the DisplayName property.</returns>
        public int GetHashCode(ApplicationData obj)
        {
            if (obj == null)
            {
                return 0;
            }

            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.DisplayName ?? string.Empty);
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "DisplayName = {0}, DisplayVersion = {1}, InstallDate = {2}",
                DisplayName ?? string.Empty,
                DisplayVersion ?? string.Empty,
                InstallDate ?? string.Empty);
        }
    }

    /// <summary>
    /// To check about Browser
    /// </summary>
    public class BrowserData
    {
        /// <summary>
        /// Gets or sets the default browser.
        /// </summary>
        /// <value>The default browser.</value>
        public BrowserDataInfo DefaultBrowser { get; set; }

        /// <summary>
        /// Gets or sets the host browsers.
        /// </summary>
        /// <value>The host browsers.</value>
        public List<BrowserDataInfo> HostBrowsers { get; set; }

        /// <summary>
        /// Gets or sets the current host browser.
        /// </summary>
        /// <value>The current host browser.</value>
        public BrowserDataInfo CurrentHostBrowser { get; set; }
    }

    /// <summary>
    /// To check about Dot Net Framework.
    /// </summary>
    public class DotNetFrameworkData
    {
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the Service Pack.
        /// </summary>
        /// <value>The SP.</value>
        public int? SP { get; set; }

        /// <summary>
        /// Gets or sets the profile.
        /// </summary>
        /// <value>The profile.</value>
        public DotNetProfileEnum? Profile { get; set; }
    }

    /// <summary>
    /// To check about Browser Info
    /// </summary>
    public class BrowserDataInfo
    {
        /// <summary>
        /// Gets or sets the family.
        /// </summary>
        /// <value>The family.</value>
        public string Family { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version { get; set; }
    }

    /// <summary>
    /// To check about Operating System Data.
    /// </summary>
    public class OSData
    {
        #region Public Constants

        /// <summary>
        /// X64 Bits.
        /// </summary>
        public const string X64 = "64Bit";

        /// <summary>
        /// X86 Bits.
        /// </summary>
        public const string X86 = "32Bit";

        #endregion Public Constants

        #region Private Fields

        private static IExceptionHandler _exceptionHandler = new ExceptionHandler();

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the name of the product.
        /// </summary>
        /// <value>The name of the product.</value>
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the system root path.
        /// </summary>
        /// <value>The system root.</value>
        public string SystemRoot { get; set; }

        /// <summary>
        /// Gets or sets the operating system Build Branch.
        /// </summary>
        /// <value>The build branch.</value>
        public string BuildBranch { get; set; }

        /// <summary>
        /// Gets or sets the operating system Build.
        /// </summary>
        /// <value>The build.</value>
        public string Build { get; set; }

        /// <summary>
        /// Gets or sets the operating system Build Number.
        /// </summary>
        /// <value>The build number.</value>
        public string BuildNumber { get; set; }

        /// <summary>
        /// Gets or sets the operating system version.
        /// </summary>
        /// <value>The version.</value>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the operating system major version.
        /// </summary>
        /// <value>The version.</value>
        public string MajorVersion { get; set; }

        /// <summary>
        /// Gets or sets the operating system minor version.
        /// </summary>
        /// <value>The version.</value>
        public string MinorVersion { get; set; }

        /// <summary>
        /// Gets or sets the organization's registered name.
        /// </summary>
        /// <value>The organization registered.</value>
        public string RegisteredOrganization { get; set; }

        /// <summary>
        /// Gets or sets the owner's registered name.
        /// </summary>
        /// <value>The owner registered.</value>
        public string RegisteredOwner { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is 64 bit.
        /// </summary>
        /// <value><c>true</c> if this instance is 64 bit; otherwise, <c>false</c>.</value>
        public bool Is64Bit { get; set; }

        /// <summary>
        /// Gets or sets the platform.
        /// </summary>
        /// <value>The platform.</value>
        public string Platform { get; set; }

        /// <summary>
        /// Gets or sets the service pack.
        /// </summary>
        /// <value>The service pack.</value>
        public string ServicePack { get; set; }

        /// <summary>
        /// Gets or sets the version string.
        /// </summary>
        /// <value>The version string.</value>
        public string VersionString { get; set; }

        /// <summary>
        /// Gets or sets the operating system release id.
        /// </summary>
        public string ReleaseId { get; set; }

        /// <summary>
        /// Gets whether this instance is a 32/64 bit OS.
        /// </summary>
        public string OsBitAsString
        {
            get
            {
                return Is64Bit ? X64 : X86;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is running inside a virtual machine.
        /// </summary>
        public bool VirtualMachine { get; set; }

        /// <summary>
        /// Gets current OS properties
        /// </summary>
        public static OSData Current
        {
            get
            {
                using (RegistryKey osVersion = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion"))
                {
                    return new OSData
                    {
                        ProductName = (osVersion.GetValue("ProductName") ?? string.Empty).ToString(),
                        SystemRoot = (osVersion.GetValue("SystemRoot") ?? string.Empty).ToString(),
                        BuildBranch = (osVersion.GetValue("BuildBranch") ?? string.Empty).ToString(),
                        Build = (osVersion.GetValue("CurrentBuild") ?? string.Empty).ToString(),
                        BuildNumber = (osVersion.GetValue("CurrentBuildNumber") ?? string.Empty).ToString(),
                        Version = (osVersion.GetValue("CurrentVersion") ?? string.Empty).ToString(),
                        RegisteredOrganization = (osVersion.GetValue("RegisteredOrganization") ?? string.Empty).ToString(),
                        RegisteredOwner = (osVersion.GetValue("RegisteredOwner") ?? string.Empty).ToString(),
                        Is64Bit = UtilitiesHelper.IsOS64Bit(),
                        Platform = Environment.OSVersion.Platform.ToString(),
                        ServicePack = Environment.OSVersion.ServicePack,
                        VersionString = Environment.OSVersion.VersionString,
                        MajorVersion = (osVersion.GetValue("CurrentMajorVersionNumber") ?? string.Empty).ToString(),
                        MinorVersion = (osVersion.GetValue("CurrentMinorVersionNumber") ?? string.Empty).ToString(),
                        ReleaseId = (osVersion.GetValue("ReleaseId") ?? string.Empty).ToString(),
                        VirtualMachine = IsVirtualMachine(),
                    };
                }
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "ProductName = {0}, Is64Bit = {1}, VersionString = {2}",
                ProductName ?? string.Empty,
                Is64Bit.ToString(),
                VersionString ?? string.Empty);
        }

        /// <summary>
        /// Determines whether this instance is running on server.
        /// </summary>
        public static bool IsServerVersion()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
            {
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    return (UInt32)queryObj.GetPropertyValue("ProductType") != 1; // Work Station 1
                }
            }

            return false;
        }

        /// <summary>
        /// Check whether the VM is a VirtualBox/VM WARE virtual machine or not.
        /// </summary>
        /// <returns>Boolean Yes/No</returns>
        private static bool IsVirtualMachine()
        {
            var isVirtualMachineFlag = false;
            try
            {
                if (UtilitiesHelper.CheckAdminAccessRight())
                {
                    using (var searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem"))
                    using (ManagementObjectCollection results = searcher.Get())
                    foreach (ManagementObject info in results)
                    {
                        var manufacturer = info["Manufacturer"].ToString().ToLower();
                        if ((manufacturer == "microsoft corporation" && info["Model"].ToString().ToUpperInvariant().Contains("VIRTUAL"))
                            || manufacturer.Contains("vmware")
                            || info["Model"].ToString() == "VirtualBox")
                        {
                            isVirtualMachineFlag = true;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                _exceptionHandler.HandleException(exception);
            }

            return isVirtualMachineFlag;
        }

        #endregion Public Methods
    }

    /// <summary>
    /// The carrier
    /// </summary>
    [DataContract]
    public class BundleInfo
    {
        /// <summary>
        /// Gets or sets the company's name.
        /// </summary>
        [DataMember(Name = "companyName", EmitDefaultValue = false)]
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or sets the product's name.
        /// </summary>
        [DataMember(Name = "productName", EmitDefaultValue = false)]
        public string ProductName { get; set; }

        /// <summary>
        /// Gets or sets the install.
        /// </summary>
        [DataMember(Name = "installMark", EmitDefaultValue = false)]
        public string InstallMark { get; set; }

        /// <summary>
        /// Gets or sets the carrier CPU configuration.
        /// </summary>
        [DataMember(Name = "carrierCPUConfig", EmitDefaultValue = false)]
        public string CarrierCPUConfig { get; set; }

        /// <summary>
        /// Gets or sets the carrier file type.
        /// </summary>
        [DataMember(Name = "carrierFileType", EmitDefaultValue = false)]
        public string CarrierFileType { get; set; }

        /// <summary>
        /// Gets or sets the software version.
        /// </summary>
        [DataMember(Name = "softwareVersion", EmitDefaultValue = false)]
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the software category.
        /// </summary>
        [DataMember(Name = "softwareCategory", EmitDefaultValue = false)]
        public string SoftwareCategory { get; set; }

        /// <summary>
        /// Gets or sets the logo.
        /// </summary>
        [DataMember(Name = "logo", EmitDefaultValue = false)]
        public string Logo { get; set; }

        /// <summary>
        /// Gets or sets the logo visible.
        /// </summary>
        [DataMember(Name = "logoVisible", EmitDefaultValue = false)]
        public bool LogoVisible { get; set; }

        /// <summary>
        /// Gets or sets the use default logo.
        /// </summary>
        [DataMember(Name = "useDefaultLogo", EmitDefaultValue = false)]
        public bool UseDefaultLogo { get; set; }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        [DataMember(Name = "icon", EmitDefaultValue = false)]
        public string Icon { get; set; }

        /// <summary>
        /// Gets or sets the icon visible.
        /// </summary>
        [DataMember(Name = "iconVisible", EmitDefaultValue = false)]
        public bool IconVisible { get; set; }

        /// <summary>
        /// Gets or sets the use default icon.
        /// </summary>
        [DataMember(Name = "useDefaultIcon", EmitDefaultValue = false)]
        public bool UseDefaultIcon { get; set; }

        /// <summary>
        /// Gets or sets the extras which is dictionary of string, object values.
        /// </summary>
        [DataMember(Name = "extras", EmitDefaultValue = false)]
        [System.Xml.Serialization.XmlIgnore]
        public CaseInsensitiveDictionary<object> Extras { get; set; }

        /// <summary>
        /// Gets or sets the URL of the dir that represent this instance.
        /// </summary>
        [DataMember(Name = "url", EmitDefaultValue = false)]
        public string URL { get; set; }
    }

    /// <summary>
    /// The carrier configuration
    /// </summary>
    public class BundleConfig
    {
        #region Private Fields

        private readonly static IReflectionHelper _reflectionHelper = new ReflectionHelper();
        private string _appTitle;
        private XmlElement _form;
        private List<string> _formButtonsWithLeftPosition;
        private XmlElement _pages;
        private BundleTypeEnum _bundleType;
        private BundleRunningModeEnum _bundleRunningMode;
        private int _offerPageIndex = -1;
        private bool _requireInternetConnection = true;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BundleConfig"/> class.
        /// </summary>
        public BundleConfig()
        {
            RequireAdminAccessRights = true;
            UseOfferInstaller = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BundleConfig"/> class.
        /// </summary>
        /// <param name="bundleConfigNode">The bundle config node.</param>
        /// <param name="pagesElement">The pages element.</param>
        /// <param name="formElement">The form element.</param>
        public BundleConfig(XmlNode bundleConfigNode, XmlElement pagesElement, XmlElement formElement)
             : this()
        {
            foreach (XmlAttribute attribute in bundleConfigNode.Attributes)
            {
                string propertyName = attribute.Name;
                var property = this.GetType().GetProperty(propertyName);
                _reflectionHelper.SetValue(this, property, attribute.Value);
            }

            _pages = pagesElement;
            _form = formElement;
            _formButtonsWithLeftPosition = GetFormButtonsWithLeftPosition();
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Gets the carrier running mode (normal/silent).
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public BundleRunningModeEnum BundleRunningMode
        {
            get { return _bundleRunningMode; }
            set { _bundleRunningMode = value; }
        }

        /// <summary>
        /// Gets or sets whether the Installation process is cancelled.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool InstallationCancelled { get; set; }

        /// <summary>
        /// Gets the client config type.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public UserTypeEnum UserType { get; set; } = UserTypeEnum.Unknown;

        /// <summary>
        /// Gets form buttons which are located on a left side (for example the button to cancel or disagree with EULA).
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<string> FormButtonsWithLeftPosition
        {
            get { return _formButtonsWithLeftPosition; }
        }

        /// <summary>
        /// Gets or sets the carrier Id.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string BundleId { get; set; }

        /// <summary>
        /// Gets or sets the App name.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string AppName { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string AppTitle
        {
            get { return _appTitle; }
            set { _appTitle = value; }
        }

        /// <summary>
        /// Gets or sets the default CommandLine which is by default InstallMark.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string DefaultCommandLine { get; set; }

        /// <summary>
        /// Gets or sets whether the carrier is based on banner offer.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool BannerOffer { get; set; }

        /// <summary>
        /// Gets or sets campaign Id.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string CampaignId { get; set; }

        /// <summary>
        /// Gets or sets custom message when the user cancels installation process.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string CustomCancelMessage { get; set; }

        /// <summary>
        /// Gets or sets supporting deprecated command-line style /part Part /c.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool SupportOldCommandLineStyle { get; set; }

        /// <summary>
        /// Gets or sets whether the carrier is MultiOffer.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool IsMultiOffer { get; set; }

        /// <summary>
        /// Gets or sets whether an internet connection is required.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool RequireInternetConnection
        {
            get { return _requireInternetConnection; }
            set { _requireInternetConnection = value; }
        }

        /// <summary>
        /// Gets or sets offer page index.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public int OfferPageIndex
        {
            get { return _offerPageIndex; }
            set { _offerPageIndex = value; }
        }

        /// <summary>
        /// Gets or sets the default language.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string DefaultLanguage { get; set; }

        /// <summary>
        /// Gets or sets require to request administrative access rights from current user.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool RequireAdminAccessRights { get; set; }

        /// <summary>
        /// Gets or sets whether to use offer installer.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool UseOfferInstaller { get; set; }

        /// <summary>
        /// Gets or sets distribution mode for bundle : Unknown, All, Feob, PopUp, Seob
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public BundleTypeEnum BundleType
        {
            get { return _bundleType; }
            set { _bundleType = value; }
        }

        /// <summary>
        /// Gets or sets whether to lock sending events.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool LockSendingEvent { get; set; }

        /// <summary>
        /// Gets or sets UAC (User Account Control) setting in registry in Windows system, Unknown/Enabled/Disabled.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public UACSettingEnum UACSetting { get; set; }

        /// <summary>
        /// Gets or sets the assembly name.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string AssemblyName { get; set; }

        /// <summary>
        /// Gets or sets whether send and process profile debug events (for profile debug opening).
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool SendProfileDebugEvent { get; set; }

        /// <summary>
        /// Gets or sets whether to write log file.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool WriteLogFile { get; set; } = true;

        /// <summary>
        /// Gets or sets to support AppEsteem enterprise flow.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool SupportAppEsteemFlow { get; set; } = true;

        /// <summary>
        /// Gets or sets the pixel tracking event.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string PixelTrackingEvent { get; set; } = "CarrierInstallComplete";

        /// <summary>
        /// Gets or sets Carrier passed as a param instead of reading it from the bundle.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool EmbeddedCarrier { get; set; } = true;

        /// <summary>
        /// Gets or sets the extras.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public CaseInsensitiveDictionary<object> Extras { get; set; }

        /// <summary>
        /// Gets or sets property to check AppEsteem Enterprise flow.
        /// </summary>
        public bool AppEsteemFlowEnable { get; set; }

        /// <summary>
        /// Gets or sets whether the form has no title bar.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool ShowNoTitleBar { get; set; }

        /// <summary>
        /// Gets or sets whether the carrier is suite.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool IsSuite { get; set; }

        /// <summary>
        /// Gets or sets whether to display the show cancel message.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool ShowCancelMessage { get; set; } = true;

        /// <summary>
        /// Gets or sets whether to send Pixel Tracking Event.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool SendPixelTracking { get; set; }

        /// <summary>
        /// Gets or sets the URL for pixel tracking.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string PixelTrackingUrl { get; set; }

        /// <summary>
        /// Gets or sets whether to add offers in the pixel URL.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool AddOffersInPixelUrl { get; set; }

        /// <summary>
        /// Gets or sets whether to add carrier in the pixel URL.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool AddCarrierInPixelUrl { get; set; }

        /// <summary>
        /// Gets or sets the postbacks information.
        /// </summary>
        public List<PostbacksData> Postbacks { get; set; }

        /// <summary>
        /// Gets or sets carrier form's height.
        /// </summary>
        public int FormHeight { get; set; }

        /// <summary>
        /// Gets or sets carrier form's width.
        /// </summary>
        public int FormWidth { get; set; }

        /// <summary>
        /// Gets or sets the carrier info.
        /// </summary>
        public BundleInfo BundleInfo { get; set; }

        /// <summary>
        /// Gets or sets the name of the carrier.
        /// </summary>
        /// <value>The name of the carrier.</value>
        [System.Xml.Serialization.XmlAttribute]
        public string BundleName { get; set; }

        /// <summary>
        /// Gets or sets the name of the partner.
        /// </summary>
        /// <value>The name of the partner.</value>
        [System.Xml.Serialization.XmlAttribute]
        public string PartnerName { get; set; }

        /// <summary>
        /// Gets or sets whether the bundle is signed.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool SignBundle { get; set; }

        /// <summary>
        /// Gets or sets the password of the certificate.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string CertificatePassword { get; set; }

        /// <summary>
        /// Gets or sets whether to add metadata to bundle (version/description/name).
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool AddMetaDataToBundle { get; set; }

        /// <summary>
        /// Gets or sets the certificate's name.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string CertificateName { get; set; }

        /// <summary>
        /// Gets or sets the executable name.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string ExeName { get; set; }

        /// <summary>
        /// Gets or sets whether to bypass security checks in package signing.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool BypassSecurityLayer { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public bool NoFilter { get; set; }

        /// <summary>
        /// Gets or sets property to use it during deserialization of bundle configuration.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElement]
        public XmlElement[] XmlElements
        {
            get { return new[] { _form, _pages }; }
            set
            {
                foreach (XmlElement xmlElement in value)
                {
                    if (xmlElement.Name == "Form")
                    {
                        _form = xmlElement;

                        _appTitle = _form.SelectSingleNode("@Text")?.InnerText;
                    }
                    else if (xmlElement.Name == "Pages")
                    {
                        _pages = xmlElement;
                    }
                }
            }
        }

        #endregion Public Properties

        #region Private Methods

        private List<string> GetFormButtonsWithLeftPosition()
        {
            List<string> result = new List<string>();

            XmlNodeList buttonsPanel = _form.SelectNodes("Element[@Name='pnlButtons']");

            if ((buttonsPanel == null) || (buttonsPanel.Count != 1))
            {
                return result;
            }

            foreach (XmlElement xmlElement in buttonsPanel.Item(0))
            {
                if ((xmlElement.OuterXml.Contains(" Name=\"btn")) && (xmlElement.OuterXml.Contains(" Left=\"")))
                {
                    result.Add(xmlElement.Attributes["Name"].Value);
                }
            }

            return result;
        }

        #endregion Private Methods
    }
}

#if !(TEST || ANDROID)
namespace DevLib.BrowserExtensions
{
    /// <summary>
    /// To work with Chrome Extension
    /// </summary>
    public class ChromeExtension : IExtension
    {
        private static ChromeExtension instance;

        private readonly ILogWriter _logWriter = new LogWriter();

        private List<UsersExtensionInfo> extensionList = new List<UsersExtensionInfo>();

        /// <summary>
        /// Extension list for Chrome
        /// </summary>
        public List<UsersExtensionInfo> ExtentionList
        {
            get
            {
                return extensionList;
            }
        }

        /// <summary>
        /// Instance for Chrome
        /// </summary>
        public static ChromeExtension Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ChromeExtension();
                }

                return instance;
            }
        }

        private ChromeExtension()
        {
            LoadExtentionList();
        }

        /// <summary>
        /// This method is used to get current profile( Default/Profile )
        /// </summary>
        /// <returns></returns>
        private string GetCurrentProfile()
        {
            string currentProfile = "";
            string profileLocalStatePath = PathHelper.Join(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                @"\Google\Chrome\User Data\Local State");
            try
            {
                currentProfile = ((JsonObject)SimpleJson.DeserializeObject<JsonObject>(File.ReadAllText(profileLocalStatePath))["profile"])["last_used"].ToString();
            }
            catch (Exception)
            {
                _logWriter.Warning("Cannot find Chrome last used profile.");
            }

            return currentProfile;
        }

        private string ChromeProfilePath
        {
            get
            {
                string currentProfile = GetCurrentProfile();

                if (!string.IsNullOrEmpty(currentProfile))
                {
                    return PathHelper.Join(
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        @"\\Google\\Chrome\\User Data\\" + currentProfile + @"\Extensions");
                }
                else
                {
                    return PathHelper.Join(
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        @"\\Google\\Chrome\\User Data\\Default\\Extensions");
                }
            }
        }

        /// <summary>
        /// This method is used to get the extension list
        /// </summary>
        /// <returns></returns>
        public List<UsersExtensionInfo> GetExtensionList()
        {
            List<UsersExtensionInfo> extensionInfo = new List<UsersExtensionInfo>();
            try
            {
                var di = new DirectoryInfo(ChromeProfilePath);

                foreach (DirectoryInfo directory in di.GetDirectories())
                {
                    UsersExtensionInfo uEInfo = new UsersExtensionInfo();

                    uEInfo.ExtId = directory.Name;
                    extensionInfo.Add(uEInfo);
                }
            }
            catch (Exception e)
            {
                _logWriter.Error(e);
            }
            return extensionInfo;
        }

        /// <summary>
        /// To load extensions from the profile directory and save them into the extension list
        /// </summary>
        public void LoadExtentionList()
        {
            extensionList = GetExtensionList();
        }
    }
}
#endif

#if !ANDROID

#if NET45 || NETCOREAPP3_0 ||NETCOREAPP3_1 || NET5_0
namespace DevLib.BrowserExtensions
{
    /// <summary>
    /// Extension Scanner to know the latest ExtensionList
    /// </summary>
    public class ExtensionScanner : IExtensionScanner
    {
        private static List<IExtension> _extensions = new List<IExtension>(3)
        {
            FireFoxExtension.Instance,
#if !(TEST ||  NET5_0)
            InternetExplorerExtension.Instance,
#endif
            ChromeExtension.Instance,
        };

        private static List<UsersExtensionInfo> _extensionList = null;

        /// <summary>
        /// Checks whether an extension is installed.
        /// </summary>
        /// <param name="extensionId">extension ID</param>
        /// <param name="forceToReloadExtensionList">Loading extension list again</param>
        /// <returns>True - Exist, False - nor exist.</returns>
        public bool IsExtensionInstalled(string extensionId, bool forceToReloadExtensionList = false)
        {
            if ((_extensionList == null) | forceToReloadExtensionList)
            {
                _extensionList = GetExtensionList(forceToReloadExtensionList);
            }

            return _extensionList.Any(w => w.ExtId.ToLower().CompareTo(extensionId.ToLower()) == 0);
        }

        private List<UsersExtensionInfo> GetExtensionList(bool forceToReloadExtensionList = false)
        {
            if (forceToReloadExtensionList)
            {
                _extensions.ForEach(s => s.LoadExtentionList());
            }

            return _extensions.SelectMany(s => s.ExtentionList).ToList();
        }
    }
}
#endif
#endif

#if !(ANDROID || TEST)
namespace DevLib.BrowserExtensions
{
    /// <summary>
    /// To get the Firefox Extensions
    /// </summary>
    public class FireFoxExtension : IExtension
    {
        #region Private Fields

        private static FireFoxExtension instance;
        private readonly ILogWriter _logWriter = new LogWriter();
        private List<UsersExtensionInfo> extensionList = new List<UsersExtensionInfo>();

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Get the Extension list
        /// </summary>
        public List<UsersExtensionInfo> ExtentionList
        {
            get
            {
                return extensionList;
            }
        }

        /// <summary>
        /// Instance for firefox
        /// </summary>
        public static FireFoxExtension Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FireFoxExtension();
                }

                return instance;
            }
        }

        /// <summary>
        /// Returns extensions file path
        /// </summary>
        public string ExtensionsFilePath
        {
            get
            {
                return PathHelper.Join(GetFirefoxProfilePath(), "extensions.json");
            }
        }

        /// <summary>
        /// Returns extensions directory path
        /// </summary>
        public string ExtensionsDirPath
        {
            get
            {
                return PathHelper.Join(GetFirefoxProfilePath(), "extensions");
            }
        }

        #endregion Public Properties

        #region Private Constructors

        private FireFoxExtension()
        {
            LoadExtentionList();
        }

        #endregion Private Constructors

        #region Private Methods

        private string GetFirefoxProfilePath()
        {
            string firefoxPath = PathHelper.Join(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mozilla", "Firefox");

            if (Directory.Exists(firefoxPath))
            {
                IniFile profilesIni = new IniFile(PathHelper.Join(firefoxPath, "profiles.ini"));
                string profilePath = profilesIni.IniReadValue("Profile0", "Path");
                return PathHelper.Join(firefoxPath, profilePath);
            }

            return null;
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Gets the extension list from the .xpi files in the profile's extensions directory
        /// </summary>
        /// <returns></returns>
        public List<UsersExtensionInfo> GetExtensionList()
        {
            List<UsersExtensionInfo> extensionInfo = new List<UsersExtensionInfo>();
            try
            {
                if (!File.Exists(ExtensionsFilePath))
                {
                    _logWriter.Warning("Firefox is not installed.");
                    return extensionInfo;
                }

                if (!Directory.Exists(ExtensionsDirPath))
                {
                    _logWriter.Warning("Extensions Directory Path does not exist: " + ExtensionsDirPath);
                    return extensionInfo;
                }

                extensionInfo = Directory.GetFiles(ExtensionsDirPath, "*.xpi").Select(s => new UsersExtensionInfo() { ExtId = Path.GetFileName(s) }).ToList();
            }
            catch (Exception e)
            {
                _logWriter.Error(e);
            }
            return extensionInfo;
        }

        /// <summary>
        /// To load extensions from the profile and save them into the extension list
        /// </summary>
        public void LoadExtentionList()
        {
            extensionList = GetExtensionList();
        }

        #endregion Public Methods

        #region Data contracts

        [DataContract]
        internal class FfExtension
        {
#pragma warning disable 0649
            [DataMember(Name = "schemaVersion", EmitDefaultValue = false)]
            public int SchemaVersion { get; set; }

            [DataMember(Name = "addons", EmitDefaultValue = false)]
            public List<UsersExtensionInfo> ExtInfo { get; set; }
#pragma warning restore 0649
        }

        #endregion
    }
}
#endif

#if !(TEST || ANDROID ||NET5_0)
namespace DevLib.BrowserExtensions
{
    /// <summary>
    /// Get the InternetExplorer extension from registry
    /// </summary>
    public class InternetExplorerExtension : IExtension
    {
        private const string BrowserExtensionsKey =
            @"Software\Microsoft\Internet Explorer\Extensions";

        private static InternetExplorerExtension instance;

        private readonly ILogWriter _logWriter = new LogWriter();

        private List<UsersExtensionInfo> extensionList = new List<UsersExtensionInfo>();

        /// <summary>
        /// Gets Extension list
        /// </summary>
        public List<UsersExtensionInfo> ExtentionList
        {
            get
            {
                return extensionList;
            }
        }

        /// <summary>
        /// Instance for Internet Explorer
        /// </summary>
        public static InternetExplorerExtension Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new InternetExplorerExtension();
                }

                return instance;
            }
        }

        private InternetExplorerExtension()
        {
            LoadExtentionList();
        }

        /// <summary>
        /// Machine-wide extension list
        /// </summary>
        /// <returns></returns>
        public List<UsersExtensionInfo> GetExtensionList()
        {
            List<UsersExtensionInfo> extensionsInfoCollection = new List<UsersExtensionInfo>();
            try
            {
                using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(BrowserExtensionsKey))
                {
                    if (rk != null)
                    {
                        foreach (string childKeyName in rk.GetSubKeyNames())
                        {
                            using (RegistryKey childRegistryKey = rk.OpenSubKey(childKeyName))
                            {
                                if (childRegistryKey != null)
                                {
                                    object currentObject;

                                    UsersExtensionInfo eInfo = new UsersExtensionInfo();
                                    currentObject = childRegistryKey.GetValue("ButtonText");
                                    eInfo.ExtId = Convert.ToString(currentObject);

                                    if (childRegistryKey.GetValue("Exec") == null)
                                    {
                                        currentObject = childRegistryKey.GetValue("ClsidExtension");
                                        Convert.ToString(currentObject);
                                    }

                                    extensionsInfoCollection.Add(eInfo);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logWriter.Error(e);
            }
            return extensionsInfoCollection;
        }

        /// <summary>
        /// Loading extension list from registry
        /// </summary>
        public void LoadExtentionList()
        {
            extensionList = GetExtensionList();
        }
    }
}
#endif

#if !(TEST || ANDROID)
namespace DevLib.BrowserExtensions
{
    [DataContract]
    public class UsersExtensionInfo
    {
        #region public properties

        /// <summary>
        /// Extension unique guid of extension
        /// </summary>
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string ExtId { get; set; }

        /// <summary>
        /// Whether extension is disabled by the user
        /// </summary>
        [DataMember(Name = "userDisabled", EmitDefaultValue = false)]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Version of extension
        /// </summary>
        [DataMember(Name = "version", EmitDefaultValue = false)]
        public string Verison { get; set; }

        /// <summary>
        /// Whether extension is added silently or not
        /// </summary>
        [DataMember(Name = "foreignInstall", EmitDefaultValue = false)]
        public bool IsForeignInstall { get; set; }

        /// <summary>
        /// Installation Date
        /// </summary>
        [DataMember(Name = "installDate", EmitDefaultValue = false)]
        public string InstallDate { get; set; }

        /// <summary>
        /// Update Date
        /// </summary>
        [DataMember(Name = "updateDate", EmitDefaultValue = false)]
        public string UpdateDate { get; set; }

        #endregion public properties
    }
}
#endif
