namespace GalnoNex.Infrastructure.Interface.Constants
{
    public class CommandNames
    {
    }

    public class EventTopicNames
    {
        public const string RefreshItems = "RefreshItems";
        public const string RefreshMacros = "RefreshMacros";
        public const string LoadLayout = "LoadLayout";
        public const string StartedLogging = "StartedLogging";
        public const string StoppedLogging = "StoppedLogging";
        public const string RequestWindowNames = "RequestWindowNames";
        public const string PublishWindowNames = "PublishWindowNames";
        public const string RequestOpenWindowNames = "RequestOpenWindowNames";
        public const string PublishOpenWindowNames = "PublishOpenWindowNames";
    }

    public class UIExtensionSiteNames
    {
        public const string MainMenu = "MainMenu";
        public const string MainStatus = "MainStatus";
        public const string WindowManager = "WindowManager";
        public const string ViewMenu = "ViewMenu";
        public const string MacroMenu = "MacroMenu";
    }

    public class WorkspaceNames
    {
        public const string MainWorkspace = "MainWorkspace";
    }
}
