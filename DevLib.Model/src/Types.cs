/*
 * Declares shared DevLib enums, an empty PostbacksData class and the browser-extension interfaces,
 * with no logic of their own.
 */
using System.Collections.Generic;

namespace DevLib.Utilities
{
    /// <summary>
    /// With no members, a value of this enum can only come from its default 0 or from a cast int.
    /// </summary>
    public enum DotNetProfileEnum
    {
    }

    public enum BundleTypeEnum
    {
        /// <summary>
        /// Listed first, so an unset BundleTypeEnum field holds Unknown.
        /// </summary>
        Unknown,
        All,
        Feob,
        PopUp,
        Seob,
    }

    public enum BundleRunningModeEnum
    {
        Normal,
        Silent,
    }

    public enum UserTypeEnum
    {
        Unknown,
    }

    public enum UACSettingEnum
    {
        /// <summary>
        /// Listed first, so Unknown is the default of an unset field.
        /// </summary>
        Unknown,
        Enabled,
        Disabled,
    }

    public class PostbacksData
    {
    }
}

namespace DevLib.BrowserExtensions
{
    public interface IExtension
    {
        List<UsersExtensionInfo> ExtentionList { get; }

        void LoadExtentionList();
    }

    public interface IExtensionScanner
    {
        bool IsExtensionInstalled(string extensionId, bool forceToReloadExtensionList = false);
    }
}
