namespace Welnevik.Lib.Config
{
    /// <summary>
    /// Which value of an environment setting is used: the feature's default, the user's own, or
    /// the shared settings file's.
    /// </summary>
    public enum PROP_ENV_MODE
    {
        SFE_DEFAULT = 0,
        SFE_USER = 1,
        SFE_SOURCE = 2
    }
}
