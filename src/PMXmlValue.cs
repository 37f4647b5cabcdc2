/// <summary>
/// One parameter of a config file: its type attribute and its text.
/// </summary>
public class PMXmlValue
{
	private readonly string text;

	public PMXmlValue(PMXmlValueType type, string text)
	{
		this.Type = type;
		this.text = text;
	}

	public PMXmlValueType Type { get; private set; }

	public override string ToString()
	{
		return this.text;
	}
}
