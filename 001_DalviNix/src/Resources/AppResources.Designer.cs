using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace DalviNix.Resources
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode]
    internal class AppResources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal AppResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("DalviNix.Resources.AppResources", typeof(AppResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AppDescription
        {
            get { return ResourceManager.GetString("AppDescription", resourceCulture); }
        }

        internal static string AppDisplayName
        {
            get { return ResourceManager.GetString("AppDisplayName", resourceCulture); }
        }

        internal static string EnterToken
        {
            get { return ResourceManager.GetString("EnterToken", resourceCulture); }
        }

        internal static string ExceptionEventNotRegister
        {
            get { return ResourceManager.GetString("ExceptionEventNotRegister", resourceCulture); }
        }

        internal static string ExceptionEventNotUnregister
        {
            get { return ResourceManager.GetString("ExceptionEventNotUnregister", resourceCulture); }
        }

        internal static string GenericError
        {
            get { return ResourceManager.GetString("GenericError", resourceCulture); }
        }

        internal static string GetID
        {
            get { return ResourceManager.GetString("GetID", resourceCulture); }
        }

        internal static string Locked
        {
            get { return ResourceManager.GetString("Locked", resourceCulture); }
        }

        internal static string MainPageSubTitle
        {
            get { return ResourceManager.GetString("MainPageSubTitle", resourceCulture); }
        }

        internal static string MainPageTitle
        {
            get { return ResourceManager.GetString("MainPageTitle", resourceCulture); }
        }

        internal static string MenuPageTitle
        {
            get { return ResourceManager.GetString("MenuPageTitle", resourceCulture); }
        }

        internal static string NoInternetConnection
        {
            get { return ResourceManager.GetString("NoInternetConnection", resourceCulture); }
        }

        internal static string SolnetraConfigPageBottomButtonText
        {
            get { return ResourceManager.GetString("SolnetraConfigPageBottomButtonText", resourceCulture); }
        }

        internal static string SolnetraConfigPageTitle
        {
            get { return ResourceManager.GetString("SolnetraConfigPageTitle", resourceCulture); }
        }

        internal static string SolnetraConfigurationPageTitle
        {
            get { return ResourceManager.GetString("SolnetraConfigurationPageTitle", resourceCulture); }
        }

        internal static string Nukicopyright
        {
            get { return ResourceManager.GetString("Nukicopyright", resourceCulture); }
        }

        internal static string SolnetraCTNPageBottomButtonText
        {
            get { return ResourceManager.GetString("SolnetraCTNPageBottomButtonText", resourceCulture); }
        }

        internal static string SolnetraLanguagePageTitle
        {
            get { return ResourceManager.GetString("SolnetraLanguagePageTitle", resourceCulture); }
        }

        internal static string SolnetraLockPageBottomButtonText
        {
            get { return ResourceManager.GetString("SolnetraLockPageBottomButtonText", resourceCulture); }
        }

        internal static string SolnetraLockPageTitle
        {
            get { return ResourceManager.GetString("SolnetraLockPageTitle", resourceCulture); }
        }

        internal static string SolnetraLockPageUPButtonText
        {
            get { return ResourceManager.GetString("SolnetraLockPageUPButtonText", resourceCulture); }
        }

        internal static string SolnetraOpenerPageBottomButtonText
        {
            get { return ResourceManager.GetString("SolnetraOpenerPageBottomButtonText", resourceCulture); }
        }

        internal static string SolnetraOpenerPageTitle
        {
            get { return ResourceManager.GetString("SolnetraOpenerPageTitle", resourceCulture); }
        }

        internal static string SolnetraRTOMenuPageUPButtonText
        {
            get { return ResourceManager.GetString("SolnetraRTOMenuPageUPButtonText", resourceCulture); }
        }

        internal static string SolnetraRTOPageUPButtonText
        {
            get { return ResourceManager.GetString("SolnetraRTOPageUPButtonText", resourceCulture); }
        }

        internal static string OK
        {
            get { return ResourceManager.GetString("OK", resourceCulture); }
        }

        internal static string OptionAbout
        {
            get { return ResourceManager.GetString("OptionAbout", resourceCulture); }
        }

        internal static string OptionConfiguration
        {
            get { return ResourceManager.GetString("OptionConfiguration", resourceCulture); }
        }

        internal static string OptionDevice
        {
            get { return ResourceManager.GetString("OptionDevice", resourceCulture); }
        }

        internal static string OptionLanguage
        {
            get { return ResourceManager.GetString("OptionLanguage", resourceCulture); }
        }

        internal static string QUIT
        {
            get { return ResourceManager.GetString("QUIT", resourceCulture); }
        }

        internal static string RESET
        {
            get { return ResourceManager.GetString("RESET", resourceCulture); }
        }

        internal static string SavedData
        {
            get { return ResourceManager.GetString("SavedData", resourceCulture); }
        }

        internal static string smartlockIdError
        {
            get { return ResourceManager.GetString("smartlockIdError", resourceCulture); }
        }

        internal static string tokenError
        {
            get { return ResourceManager.GetString("tokenError", resourceCulture); }
        }

        internal static string Unauthorized
        {
            get { return ResourceManager.GetString("Unauthorized", resourceCulture); }
        }

        internal static string Vibration
        {
            get { return ResourceManager.GetString("Vibration", resourceCulture); }
        }

        internal static string ConfigurationError
        {
            get { return ResourceManager.GetString("ConfigurationError", resourceCulture); }
        }

        internal static string TokenDefine
        {
            get { return ResourceManager.GetString("TokenDefine", resourceCulture); }
        }

        internal static string DeviceError
        {
            get { return ResourceManager.GetString("DeviceError", resourceCulture); }
        }

        internal static string MyStatusL0
        {
            get { return ResourceManager.GetString("MyStatusL0", resourceCulture); }
        }

        internal static string MyStatusL1
        {
            get { return ResourceManager.GetString("MyStatusL1", resourceCulture); }
        }

        internal static string MyStatusL2
        {
            get { return ResourceManager.GetString("MyStatusL2", resourceCulture); }
        }

        internal static string MyStatusL3
        {
            get { return ResourceManager.GetString("MyStatusL3", resourceCulture); }
        }

        internal static string MyStatusL4
        {
            get { return ResourceManager.GetString("MyStatusL4", resourceCulture); }
        }

        internal static string MyStatusL5
        {
            get { return ResourceManager.GetString("MyStatusL5", resourceCulture); }
        }

        internal static string MyStatusL6
        {
            get { return ResourceManager.GetString("MyStatusL6", resourceCulture); }
        }

        internal static string MyStatusL7
        {
            get { return ResourceManager.GetString("MyStatusL7", resourceCulture); }
        }

        internal static string MyStatusL253
        {
            get { return ResourceManager.GetString("MyStatusL253", resourceCulture); }
        }

        internal static string MyStatusL254
        {
            get { return ResourceManager.GetString("MyStatusL254", resourceCulture); }
        }

        internal static string MyStatusL255
        {
            get { return ResourceManager.GetString("MyStatusL255", resourceCulture); }
        }

        internal static string MyStatusLDefault
        {
            get { return ResourceManager.GetString("MyStatusLDefault", resourceCulture); }
        }

        internal static string MyStatusO0
        {
            get { return ResourceManager.GetString("MyStatusO0", resourceCulture); }
        }

        internal static string MyStatusO1
        {
            get { return ResourceManager.GetString("MyStatusO1", resourceCulture); }
        }

        internal static string MyStatusO2
        {
            get { return ResourceManager.GetString("MyStatusO2", resourceCulture); }
        }

        internal static string MyStatusO3
        {
            get { return ResourceManager.GetString("MyStatusO3", resourceCulture); }
        }

        internal static string MyStatusO4
        {
            get { return ResourceManager.GetString("MyStatusO4", resourceCulture); }
        }

        internal static string MyStatusO5
        {
            get { return ResourceManager.GetString("MyStatusO5", resourceCulture); }
        }

        internal static string MyStatusO6
        {
            get { return ResourceManager.GetString("MyStatusO6", resourceCulture); }
        }

        internal static string MyStatusO7
        {
            get { return ResourceManager.GetString("MyStatusO7", resourceCulture); }
        }

        internal static string MyStatusO253
        {
            get { return ResourceManager.GetString("MyStatusO253", resourceCulture); }
        }

        internal static string MyStatusO254
        {
            get { return ResourceManager.GetString("MyStatusO254", resourceCulture); }
        }

        internal static string MyStatusO255
        {
            get { return ResourceManager.GetString("MyStatusO255", resourceCulture); }
        }

        internal static string MyStatusODefault
        {
            get { return ResourceManager.GetString("MyStatusODefault", resourceCulture); }
        }
    }
}
