/*
 * Base for session checks: holds the configuration given at construction, and each subclass
 * reports its outcome through Run.
 */
namespace Welnevik.Lib.Config.Files.Session.Checks
{
    public abstract class SessionCheckObject
    {
        protected WelnevikConfig Config { get; private set; }

        public SessionCheckObject(WelnevikConfig config)
        {
            this.Config = config;
        }

        public abstract CheckResult Run();
    }
}
