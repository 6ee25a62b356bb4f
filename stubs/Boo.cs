// Stand-in for Boo's runtime (Boo.Lang), which no registry here serves: the one operator the
// compiled scripts call.
namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static string op_Addition (string left, int right) {
			return left + right;
		}
	}
}
