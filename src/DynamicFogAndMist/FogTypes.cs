/*
 * Enumerations naming the fog rendering variants and the presets offered in the inspector, where
 * Custom is one of the preset choices.
 */
namespace DynamicFogAndMist
{
    public enum FOG_TYPE // Fog types simple names
    {
        DesktopFogWithSkyHaze,
        MobileFogWithSkyHaze,
        MobileFogOnlyGround,
        DesktopFogPlusWithSkyHaze,
        MobileFogSimple,
        MobileFogBasic,
        MobileFogOrthogonal,
        DesktopFogPlusOrthogonal,
    }

    public enum FOG_PRESET // Fog presets for inspector
    {
        Clear,
        Mist,
        WindyMist,
        GroundFog,
        Fog,
        HeavyFog,
        SandStorm,
        Custom,
    }
}
