/// <summary>
/// The UI sounds; each value indexes SfxUIController.sfxClips.
/// </summary>
public enum SfxUI
{
    ClickDefault,
    ClickClose,
    ClickBuy
}
