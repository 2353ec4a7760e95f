// Stand-ins for helper classes of the maker's SDK (SHP, SHP.API, GUI_MIE_V3.MFU_Usage). The
// window constructs one of each and calls nothing on them, so they are empty.
namespace SHP
{
    public class Readfile_init { }
    public class Readfile { }
    public class Sensor_Surface_Func { }
    public class KeyboadMacro { }
    public class SNInfo { }
    public class Initialization { }
}

namespace SHP.API
{
    public class SPATHA_Receiver { }
    public class SHPAPI { }
}

namespace GUI_MIE_V3.MFU_Usage
{
    public class MFU_Usage { }
}
