// Stand-in for the Reign ad banner plug-in (namespace Reign): keeps and prints the banner's
// visibility; no ad network is reached.
using System;

namespace Reign
{
	public enum AdAPIs
	{
		Test,
		AdMob,
	}

	public enum AdGravity
	{
		BottomCenter,
	}

	public enum iOS_AdMob_AdSize
	{
		Banner_320x50,
	}

	public enum Android_AdMob_AdSize
	{
		Banner_320x50,
	}

	public enum AdEvents
	{
		Refreshed,
	}

	public class AdDesc
	{
		public bool Testing;
		public bool Visible;
		public Action<AdEvents, string> EventCallback;
		public AdAPIs Editor_AdAPI;
		public AdGravity Editor_AdGravity;
		public AdAPIs iOS_AdAPI;
		public string iOS_AdMob_UnitID;
		public AdGravity iOS_AdMob_AdGravity;
		public iOS_AdMob_AdSize iOS_AdMob_AdSize;
		public AdAPIs Android_AdAPI;
		public string Android_AdMob_UnitID;
		public AdGravity Android_AdMob_AdGravity;
		public Android_AdMob_AdSize Android_AdMob_AdSize;
	}

	public class Ad
	{
		readonly AdDesc desc;
		bool visible;

		internal Ad(AdDesc desc)
		{
			this.desc = desc;
			visible = desc.Visible;
		}

		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				Console.WriteLine(value ? "Banner shown" : "Banner hidden");
			}
		}

		public void Refresh() { desc.EventCallback(AdEvents.Refreshed, "refreshed"); }
	}

	public static class AdManager
	{
		public static Ad CreateAd(AdDesc desc, Action<bool> createdCallback)
		{
			Ad ad = new Ad(desc);
			createdCallback(true);
			return ad;
		}
	}
}
