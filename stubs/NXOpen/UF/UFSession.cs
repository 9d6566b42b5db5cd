// Stand-in for the NX Open API (not NX): the UF session with its function groups, and the type
// constants that the plug-ins name.
namespace NXOpen.UF
{
    public class UFSession
    {
        private static readonly UFSession _session = new UFSession();

        private UFSession()
        {
            Obj = new UFObj();
            Assem = new UFAssem();
            Facet = new UFFacet();
            Disp = new UFDisp();
            Ui = new UFUi();
            Text = new UFText();
            Group = new UFGroup();
            Modl = new UFModl();
            Wave = new UFWave();
            So = new UFSo();
        }

        public static UFSession GetUFSession()
        {
            return _session;
        }

        public UFObj Obj { get; private set; }
        public UFAssem Assem { get; private set; }
        public UFFacet Facet { get; private set; }
        public UFDisp Disp { get; private set; }
        public UFUi Ui { get; private set; }
        public UFText Text { get; private set; }
        public UFGroup Group { get; private set; }
        public UFModl Modl { get; private set; }
        public UFWave Wave { get; private set; }
        public UFSo So { get; private set; }
    }

    public static class UFConstants
    {
        public const int UF_group_type = 15;
        public const int UF_solid_type = 70;
        public const int UF_solid_body_subtype = 0;
        public const int UF_feature_type = 205;
    }
}
