using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Studio.Tests
{
	[Collection("Host")]
	public class ScratchTests
	{
		readonly ITestOutputHelper o;
		public ScratchTests(ITestOutputHelper o) { this.o = o; }
		void Dump(Transform t, string ind) {
			var comps = t.gameObject.GetComponents<Component>();
			o.WriteLine(ind + t.name + " [" + string.Join(",", Array.ConvertAll(comps, c => c.GetType().Name)) + "]" + (t.gameObject.activeSelf ? "" : " (off)"));
			for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), ind + "  ");
		}
		[Fact]
		public void Scratch()
		{
			var p = TestBoot.IntoHomePort();
			o.WriteLine("heroes " + UserDataManager.Heroes.Count + " base " + BaseDataManager.GetBaseData().heroList.Count);
			var w = HeroListWindowNew.Create();
			w.OpenWindow();
			for (int i = 0; i < 30; i++) Host.Frame();
			Dump(w.m_full_window.transform, "");
		}
	}
}
