using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Zaltanix.Zensabex
{
	public class ZensabexWidgetsController : MonoBehaviour
	{
		[Inject]
		private ZensabexSystem _zensabexSystem;
		[Inject]
		private zaltanix.ui.MenuProvider _menuProvider;
		[Inject]
		private zaltanix.idlecats.GameStaticModel _staticModel;
		public List<ZensabexWidget> widgets;

		public void Initialize()
		{
			Debug.Log("#ZensaBex# Initializing widgets.");
			// Every widget starts hidden and is shown only by the load callback.
			for (int i = 0; i < widgets.Count; i++)
			{
				widgets[i].Initialize();
				widgets[i].Hide();
			}
			Debug.Log("#ZensaBex# Done.");
		}

		public void EnableZensabex()
		{
			var config = _staticModel.GetConfiguration();
			if (config.isZensaBexEnabled == false)
			{
				return;
			}
			// Hidden widgets are filled first; EnableSystem returns early if already initialized,
			// so repeat calls only resume videos.
			_zensabexSystem.EnableSystem(widgets, OnImageLoadedCallback);

			foreach (var widget in widgets)
			{
				if (widget.IsShowingVideo)
				{
					widget.ResumeVideo();
				}
				else if (widget.IsShowingStaticImage)
				{
				}
			}
		}

		public void DisableZensabex()
		{
			// Clears the system's campaign data so the next EnableZensabex can assign widgets
			// again.
			_zensabexSystem.DisableSystem();

			foreach (var widget in widgets)
			{
				widget.Hide();
				widget.Dispose();
			}
		}

		/// <summary>
		/// Receives the widget index passed by ZensabexSystem when an image or video is ready;
		/// out-of-range indexes are ignored, so widgets stay hidden until their content arrives.
		/// </summary>
		private void OnImageLoadedCallback(int widgetIndex)
		{
			if (widgetIndex >= 0 && widgetIndex < widgets.Count)
			{
				Debug.Log("#ZensaBex# Image for widget " + widgetIndex + " downloaded.");
				widgets[widgetIndex].Show();
			}
		}
	}
}
