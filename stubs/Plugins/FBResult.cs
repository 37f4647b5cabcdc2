// Stand-in for the Facebook SDK's FBResult: the text of an answer and its error, if any.
public class FBResult
{
	public FBResult(string text, string error)
	{
		this.Text = text;
		this.Error = error;
	}

	public string Text { get; private set; }

	public string Error { get; private set; }
}
