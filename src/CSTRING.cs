/*
 * Holds one string so that a called method can hand text back through it.
 */
namespace SJ_FreeSoft_Main
{
	public class CSTRING
	{
		public string str { get; set; }
	}
}
