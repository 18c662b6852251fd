// Stand-in for the SponsorPay (Fyber) SDK's scene component: holds the one plugin instance, made on first use.
using UnityEngine;

public class SponsorPayPluginMonoBehaviour : MonoBehaviour
{
	private static SponsorPay.SponsorPayPlugin plugin;

	public static SponsorPay.SponsorPayPlugin PluginInstance
	{
		get
		{
			if (plugin == null) plugin = new SponsorPay.SponsorPayPlugin();
			return plugin;
		}
	}
}
