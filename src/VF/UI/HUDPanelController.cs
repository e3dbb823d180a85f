/*
 * The HUD panel controller adds nothing to PanelController, and its scheme asset overrides the
 * factory to create one from the given base data.
 */
using ElleLia.Core.UI.Logic;

namespace ElleLia.VF.UI.Presentation
{
    public class HUDPanelController : PanelController
    {
        public HUDPanelController(ref PanelControllerBaseData p_baseData) : base(ref p_baseData) { }
    }

    public class HUDPanelControllerSchemeSO : PanelControllerSchemeSO
    {
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData) => new HUDPanelController(ref p_baseData);
    }
}
