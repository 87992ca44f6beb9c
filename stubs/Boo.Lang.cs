// Stand-in for Boo.Lang, the UnityScript runtime that converted scripts call: only Hash and the
// string join that src/ uses.
using System.Collections;

namespace Boo.Lang {
	public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static string op_Addition(string left, object right) { return left + right; }
	}
}
