// Stand-in for Boo.Lang, the UnityScript runtime that converted scripts call: only the Hash that
// src/ uses.
using System.Collections;

namespace Boo.Lang {
	public class Hash : Hashtable { }
}
