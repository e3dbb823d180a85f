/*
 * Asset the UI system uses to create the cheats console controller; it hands over the base data
 * and the log prefab set in the inspector.
 */
using ElleLia.Core.UI.Logic;
using UnityEngine;

namespace ElleLia.VF.Cheats.Logic
{
    [CreateAssetMenu(menuName = "UI/Cheats/Cheats Console UI Scheme")]
    public class CheatsConsoleUIControllerSchemeSO : PanelControllerSchemeSO
    {
        [SerializeField]
        private GameObject _logLargeResourcePrefab;

        /// <summary>
        /// Each call builds a new controller.
        /// </summary>
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            return new CheatsConsoleUIController(ref p_baseData, _logLargeResourcePrefab);
        }
    }
}
