/*
 * Asset-based settings that gate analytics by build type. In the editor or a debug build, each
 * property returns false unless its serialized toggle is on. In any other build both return true
 * whatever the toggles hold.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Zaltanix.Core.Analytics
{
    using Game.Utils.ExtensionMethods;
    using UnityEngine;

    [CreateAssetMenu(fileName = "AnalyticsSettings", menuName = "Zaltanix/Analytics Settings")]
    public class AnalyticsSettings : ScriptableObject
    {
        /// <summary>
        /// AppsFlyerAnalyticsProvider.SendEvent returns early when this is false, so development
        /// sessions send nothing unless the toggle is set.
        /// </summary>
        public bool areAnalyticsEnabled
        {
            get
            {
                if (Application.isEditor || Debug.isDebugBuild)
                {
                    if (!_analyticsInDevelopmentEnabled)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Same gating rule, driven by the obscured toggle; the plain bool results convert
        /// implicitly to ObscuredBool.
        /// </summary>
        public ObscuredBool areTestPurchaseAnalyticsEnabled
        {
            get
            {
                if (Application.isEditor || Debug.isDebugBuild)
                {
                    if (!_testPurchaseAnalyticsEnabled)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        [SerializeField] private bool _analyticsInDevelopmentEnabled;
        [SerializeField] private ObscuredBool _testPurchaseAnalyticsEnabled;
    }
}
