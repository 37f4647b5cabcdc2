/// <summary>
/// Two capture choices: a small thumbnail or a full-size photo.
/// </summary>
public enum AN_CameraCaptureType{
	Thumbnail,
	FullSizePhoto	
}
