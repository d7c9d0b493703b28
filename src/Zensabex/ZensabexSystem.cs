using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Zenject;

namespace Zaltanix.Zensabex
{
	public class ZensabexSystem : MonoBehaviour
	{
        const string KEY_TEST_AB = "TEST_AB_ZENSABEX";

        public static LanguageCode defaultLanguage = LanguageCode.EN;
        [Inject]
        private DiContainer _zenject;

        [Inject(Id = "localplayer")]
        protected zaltanix.corebase.user.UserModel _userModel;

        [Inject(Id = "localplayer")]
        public zaltanix.idlecats.GameDynamicModel gameDynamicModel{ get; private set; }

        [Inject]
        public zaltanix.idlecats.GameStaticModel staticModel { get; private set; }

        private bool _isInitialized;

        private Dictionary<string, ZensabexData> zensabexData;
        public Texture2D defaultBanner;
        public Texture2D defaultImage;

        private void InitTestAB()
        {
        }
        private void SetCustomDimension()
        {
            string abTest = IsTestABDisablingZensabex() ? "NoZensabex" : "Zensabex";
            GameAnalyticsSDK.GameAnalytics.SetCustomDimension01(abTest);
        }
        private bool HasBeenTestABInitialized()
        {
            return true;
        }
        private bool IsTestABDisablingZensabex()
        {
            return false;
        }
        private bool ShouldShowAd(ZensabexGameDynamicModel model)
        {
            var config = staticModel.GetConfiguration();
            if(config.isZensaBexEnabled == false)
            {
                return false;
            }
            if (IsTestABDisablingZensabex())
            {
                return false;
            }
            if(_userModel.installed_apps == null)
            {
                return false;
            }
            if (model.show == false)
            {
                return false;
            }
            for(int i=0;i < _userModel.installed_apps.Count; i++)
            {
                if(_userModel.installed_apps[i] == model.game_id)
                {
                    return false;
                }
			}
            return true;
        }
        public bool HaveReward()
        {
            return _userModel.prizes_to_claim > 0;
        }
        public void EnableSystem(List<ZensabexWidget> widgets, Action<int> finishImageLoadCallback = null)
        {
            var config = staticModel.GetConfiguration();
            if (config.isZensaBexEnabled == false)
            {
                return;
            }
            if(gameDynamicModel.zensabex == null)
            {
                return;
            }
            if(_isInitialized)
            {
                return;
            }

            this.InitTestAB();
            zensabexData = new Dictionary<string, ZensabexData>();
            int widgetIndex = 0;

            foreach (var zensabexModel in gameDynamicModel.zensabex)
            {
                if(widgetIndex >= widgets.Count)
                {
                    break;
                }
                var model = zensabexModel.Value;
                var campaign = zensabexModel.Key;
                if (model == null)
                {
                    continue;
                }
                Debug.Log("#ZensaBex# Trying to start widget for add " + campaign);
				
                if (ShouldShowAd(model))
                {
					Debug.Log("#ZensaBex# Add " + campaign + " should be shown.");

					if (zensabexData.ContainsKey(campaign))
                    {
                        zensabexData[campaign] = new ZensabexData(widgetIndex, finishImageLoadCallback, false, widgets[widgetIndex], model, campaign);
                    }
                    else
                    {
                        zensabexData.Add(campaign, new ZensabexData(widgetIndex, finishImageLoadCallback, false, widgets[widgetIndex], model, campaign));
                    }

                    widgets[widgetIndex].SetWidget(campaign);
                    widgetIndex++;
                    if (model.HasVideo() == true)
                    {
                        SetVideo(campaign);
                    }
                    else
                    {
                        StartCoroutine(DownloadImage(campaign));
                    }
                }
                else
                {
                    Debug.Log("#ZensaBex# Add " + campaign + " should not show.");
                }
            }
            _isInitialized = true;
        }

        public void DisableSystem()
        {
            zensabexData = null;
            _isInitialized = false;
        }

        private void SetVideo(string key)
        {
            Debug.Log("#ZensaBex# Trying to set video for " + key);
            var routineInfo = zensabexData[key];

            if (routineInfo != null && routineInfo.model.HasVideo() == true)
            {
                Debug.Log("#ZensaBex# Video for " + key + " set successfully.");
                routineInfo.zensabexWidget.PlayVideo(routineInfo.model.video, routineInfo.model.game_name);
                routineInfo.routineFinished = true;
                routineInfo.callback?.Invoke(routineInfo.index);
            }
            else
            {
                Debug.LogError("#ZensaBex# Failed to set video for " + key);
            }
        }

        private IEnumerator DownloadImage(string key)
        {
            Debug.Log("#ZensaBex# Downloading image for " + key);
            var routineInfo = zensabexData[key];

            if (routineInfo != null)
            {
                using var request = UnityWebRequestTexture.GetTexture(routineInfo.model.image);

                yield return request.SendWebRequest();

                if (request.isNetworkError || request.isHttpError)
                {
                    Debug.LogError("#ZensaBex# Failed to download image for " + key + " with error " + request.error);
                }
                else if (GetZensabexData(key) == routineInfo)
                {
                    Debug.Log("#ZensaBex# Image for " + key + " downloaded correctly.");
                    routineInfo.iconTexture = (request.downloadHandler as DownloadHandlerTexture).texture;
                    routineInfo.zensabexWidget.ShowStaticImage(routineInfo.iconTexture);
                    routineInfo.routineFinished = true;
                    routineInfo.callback?.Invoke(routineInfo.index);
                }
            }
        }

        public void LaunchMarketForGameID(string campaignID)
        {
            var dataToUse = GetZensabexData(campaignID);
            if (dataToUse == null)
            {
                return;
            }

#if UNITY_ANDROID
            string store = dataToUse.model.store_android;
#elif UNITY_IOS
						string store = dataToUse.model.store_ios;
#else
			string store = string.Empty;
#endif
            if (string.IsNullOrEmpty(store) == false)
            {
                Application.OpenURL(store);
                OnWidgetInstall(campaignID);
            }
        }

        public ZensabexData GetZensabexData(string key)
        {
            ZensabexData routineInfo = null;
            if (zensabexData != null && key != null)
            {
                zensabexData.TryGetValue(key, out routineInfo);
            }
            return routineInfo;
        }

        public void OnWidgetEnable(string campaignID)
        {
            var call = _zenject.Resolve<CallZensabexRegisterImpression>();
            call.campaignID = campaignID;
            call.Call((callObject) => { }, (callObject) => { });
        }

        public void OnWidgetClick(string campaignID)
        {
            var call = _zenject.Resolve<CallZensabexRegisterClick>();
            call.campaignID = campaignID;
            call.Call((callObject) => { }, (callObject) => { });
        }

        public void OnWidgetInstall(string campaignID)
        {
            var call = _zenject.Resolve<CallZensabexRegisterClickInstall>();
            call.campaignID = campaignID;
            call.Call((callObject) => { }, (callObject) => { });
        }
		
        private Dictionary<string, ZensabexGameDynamicModel> TestZensabex()
		{
            var testData = new Dictionary<string, ZensabexGameDynamicModel>();
            var testModel = new ZensabexGameDynamicModel()
			{
                game_id = 0,
                image = "https://demo.phpgang.com/crop-images/demo_files/pool.jpg",
                reward = 14,
                store_android = "fasfasfs",
                store_ios = "asfasfa"
			};
            testData.Add("airport1", testModel);
            return testData;
		}
		
        public class ZensabexData
        {
            public int index;
            public Action<int> callback;
            public bool routineFinished;
            public ZensabexWidget zensabexWidget;
            public Texture2D iconTexture;
            public string campaignID;
            public ZensabexGameDynamicModel model;

            public ZensabexData(int indexWidget, Action<int> call, bool finished, ZensabexWidget zensabexWidget, ZensabexGameDynamicModel model, string campaign)
            {
                index = indexWidget;
                callback = call;
                routineFinished = finished;
                this.zensabexWidget = zensabexWidget;
                this.model = model;
                this.campaignID = campaign;
            }

            public string GetTitle()
            {
                return string.Empty;
            }
            public string GetDescription()
            {
                return string.Empty;
            }
        }
    }
}
