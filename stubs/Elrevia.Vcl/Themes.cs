// Stand-in for the component library's Themes unit: themes are never enabled, so controls paint their classic look.
namespace Elrevia.Vcl.Themes
{
    public enum TThemedComboBox { tcComboBoxDontCare, tcComboBoxRoot, tcDropDownButtonNormal, tcDropDownButtonHot, tcDropDownButtonPressed, tcDropDownButtonDisabled }
    public struct TThemedElementDetails { public int Element, Part, State; }

    public class TThemeServices
    {
        public bool ThemesEnabled => false;
        public TThemedElementDetails GetElementDetails(TThemedComboBox Detail) => new TThemedElementDetails { Part = (int)Detail };
        public void DrawElement(uint DC, TThemedElementDetails Details, Elrevia.Vcl.Types.TRect R) { }
    }

    public class Unit
    {
        static readonly TThemeServices services = new TThemeServices();
        public static TThemeServices ThemeServices() => services;
    }
}
