using UnityEngine;
using Zenject;

namespace Zaltanix.Zensabex
{
	/// <summary>
	/// One ad slot. It keeps what it shows; drawing it is the engine's work.
	/// </summary>
	public class ZensabexWidget : MonoBehaviour
	{
		[Inject]
		private ZensabexSystem _zensabexSystem;

		public string CampaignID { get; private set; }
		public Texture2D StaticImage { get; private set; }
		public string Video { get; private set; }
		public bool IsVideoPlaying { get; private set; }
		public bool IsVisible { get; private set; }

		public bool IsShowingVideo => Video != null;
		public bool IsShowingStaticImage => StaticImage != null;

		public void Initialize()
		{
			Dispose();
		}

		public void SetWidget(string campaignID)
		{
			CampaignID = campaignID;
		}

		public void PlayVideo(string url, string gameName)
		{
			Debug.Log("#ZensaBex# Playing video " + url + " of " + gameName);
			StaticImage = null;
			Video = url;
			IsVideoPlaying = true;
		}

		public void ShowStaticImage(Texture2D texture)
		{
			Video = null;
			IsVideoPlaying = false;
			StaticImage = texture;
		}

		public void ResumeVideo()
		{
			IsVideoPlaying = IsShowingVideo;
		}

		/// <summary>
		/// Each time the widget is shown, an impression is registered.
		/// </summary>
		public void Show()
		{
			Debug.Log("#ZensaBex# Showing widget for " + CampaignID);
			IsVisible = true;
			_zensabexSystem.OnWidgetEnable(CampaignID);
		}

		public void Hide()
		{
			IsVisible = false;
			IsVideoPlaying = false;
		}

		/// <summary>
		/// The widget's button calls this: the click is registered and the game's store opens.
		/// </summary>
		public void OnClick()
		{
			_zensabexSystem.OnWidgetClick(CampaignID);
			_zensabexSystem.LaunchMarketForGameID(CampaignID);
		}

		public void Dispose()
		{
			CampaignID = null;
			StaticImage = null;
			Video = null;
			IsVideoPlaying = false;
		}
	}
}
