// Stand-in for SimpleJSON.JSONNode (the SimpleJSON parser's node type). BootMain imports SimpleJSON
// without calling any of it, so the stand-in holds no member.
namespace SimpleJSON
{
	public class JSONNode
	{
	}
}
