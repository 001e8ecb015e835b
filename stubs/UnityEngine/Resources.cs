// Stand-in for Unity (UnityEngine.Resources): Load returns what the host registered under a path,
// as Unity's Resources folder would hold it.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Resources {

		static Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		public static Object Load(string path, Type systemTypeInstance) {
			Object asset;
			return s_assets.TryGetValue(path, out asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static void Register(string path, Object asset) {
			s_assets[path] = asset;
		}

		internal static void Reset() {
			s_assets.Clear();
		}
	}
}
