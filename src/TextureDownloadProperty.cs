/// <summary>
/// A texture download (type of WebConnection.Texture1).
/// </summary>
public class TextureDownloadProperty
{
}
