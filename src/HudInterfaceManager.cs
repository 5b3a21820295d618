/// <summary>
/// HUD interface manager; adds nothing to its base.
/// </summary>
public class HudInterfaceManager : InterfaceManager<HudInterfaceManager>
{
}
