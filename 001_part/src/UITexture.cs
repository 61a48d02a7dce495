/// <summary>
/// an image in the ui; its picture lives on the same game object, this only places it.
/// </summary>
public class UITexture : UIElement {
}
