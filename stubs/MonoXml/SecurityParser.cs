// Stand-in for Mono.Xml.SecurityParser (Mono's small XML parser into SecurityElement trees). The
// files import Mono.Xml without calling any of it, so the stand-in holds no member.
namespace Mono.Xml
{
	public class SecurityParser
	{
	}
}
