// Stand-in for the Facebook SDK's HTTPMethod: the method of a graph request.
public enum HTTPMethod
{
	GET,
	POST,
	DELETE
}
