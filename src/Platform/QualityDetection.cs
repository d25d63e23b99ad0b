using UnityEngine;
using elbeRo;
using elbeRo.Debugging.Logging;
using elbeRo.Platform;
using elbeRo.Singleton;
using elbeRo.UI;

namespace HorseHotel.Platform
{
	/// <summary>
	/// Quality detection.
	/// </summary>
	[AddComponentMenu("HorseHotel/Platform/Platform: Quality Detection")]
	public sealed class QualityDetection : MonoBehaviourSingleton<QualityDetection>
	{
		#region Serialized Properties
		/// <summary>
		/// Should we auto detect?
		/// </summary>
		[SerializeField]
		private bool autoDetectQuality = true;
		#endregion


        #region MonoBehaviourSingleton implementation
        /// <summary>
        /// Called when initialized.
        /// </summary>
        protected override void OnAwake()
        {
            // The base setup runs before the quality level is chosen.
            base.OnAwake();

			// Auto detect quality level:
			if (autoDetectQuality) RuntimeQualitySettings.AutoChooseQualityLevel();
        }
        #endregion


	}
}
