/*
 * Panels are built from scheme assets: each PanelControllerSchemeSO creates its controller from
 * shared base data, and UiSceneManager keeps the created controllers by scheme name. Initialize
 * first creates all panels, then runs OnStart and applies each scheme's IsShownOnStart.
 * ShowHidePanel routes every visibility change through the virtual activation methods, and only
 * when the state actually changes.
 */
using ElleLia.Core.Architecture.Data;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ElleLia.Core.UI.Logic
{
    /// <summary>
    /// Passed by ref to CreatePanelController and on to the PanelController constructor, which
    /// copies both fields.
    /// </summary>
    public struct PanelControllerBaseData
    {
        public SceneContainer SceneContainer;
        public PanelReferences PanelReferences;
    }

    public class PanelReferences : MonoBehaviour
    {
        /// <summary>
        /// Looked up on each access.
        /// </summary>
        public RectTransform PanelTransform => GetComponent<RectTransform>();
    }

    public abstract class PanelControllerSchemeSO : ScriptableObject
    {
        public bool IsShownOnStart { get; set; }

        public abstract PanelController CreatePanelController(ref PanelControllerBaseData p_baseData);
    }

    public abstract class PanelController
    {
        public bool IsActive { get; private set; }

        public SceneContainer SceneContainer { get; }

        public PanelReferences PanelReferences { get; }

        protected PanelController(ref PanelControllerBaseData p_baseData)
        {
            SceneContainer = p_baseData.SceneContainer;
            PanelReferences = p_baseData.PanelReferences;
        }

        public virtual void OnStart() { }

        public virtual void OnDispose() { }

        /// <summary>
        /// IsActive has a private setter, so overrides change it only by calling these base
        /// implementations.
        /// </summary>
        public virtual void ActivationLogic() => IsActive = true;

        public virtual void DeactivationLogic() => IsActive = false;

        public void ShowHidePanel() => ShowHidePanel(!IsActive);

        public void ShowHidePanel(bool p_show)
        {
            // A request for the current state does nothing, so activation logic never runs twice
            // in a row.
            if (p_show == IsActive)
                return;

            if (p_show)
                ActivationLogic();
            else
                DeactivationLogic();
        }
    }

    public interface IUiSceneManager
    {
        List<PanelController> GetActivePanels();
    }

    public class UiSceneManager : IUiSceneManager
    {
        private readonly SceneContainer _sceneContainer;
        private readonly (PanelControllerSchemeSO Scheme, PanelReferences References)[] _panelSetups;
        /// <summary>
        /// Each id is the creating scheme's name, so schemes with the same name share an id.
        /// </summary>
        private readonly List<(string Id, PanelController Panel)> _panels = new List<(string, PanelController)>();

        /// <summary>
        /// Fades the whole UI.
        /// </summary>
        public CanvasGroup CanvasGroup { get; }

        public UiSceneManager(SceneContainer p_sceneContainer, CanvasGroup p_canvasGroup, params (PanelControllerSchemeSO, PanelReferences)[] p_panelSetups)
        {
            _sceneContainer = p_sceneContainer;
            CanvasGroup = p_canvasGroup;
            _panelSetups = p_panelSetups;
        }

        /// <summary>
        /// Creates every panel from its scheme, then starts them; called once this manager is in the scene.
        /// </summary>
        public void Initialize()
        {
            // All panels exist before any OnStart runs.
            foreach ((PanelControllerSchemeSO v_scheme, PanelReferences v_references) in _panelSetups)
            {
                PanelControllerBaseData v_baseData = new PanelControllerBaseData { SceneContainer = _sceneContainer, PanelReferences = v_references };
                _panels.Add((v_scheme.name, v_scheme.CreatePanelController(ref v_baseData)));
            }

            // Index i pairs each panel with the setup that created it, since the loop above added
            // one panel per setup in order.
            for (int i = 0; i < _panels.Count; i++)
            {
                _panels[i].Panel.OnStart();
                // For a new panel IsActive is false, so a false flag leaves it hidden without
                // calling DeactivationLogic.
                _panels[i].Panel.ShowHidePanel(_panelSetups[i].Scheme.IsShownOnStart);
            }
        }

        /// <summary>
        /// Ends every panel when the scene unloads.
        /// </summary>
        public void Dispose() => _panels.ForEach(p => p.Panel.OnDispose());

        /// <summary>
        /// Returns a new list on each call.
        /// </summary>
        public List<PanelController> GetActivePanels() => _panels.Select(p => p.Panel).Where(p => p.IsActive).ToList();

        /// <summary>
        /// An empty id takes the first panel of that type.
        /// </summary>
        public T GetPanel<T>(string p_id) where T : PanelController =>
            _panels.Where(p => p_id == string.Empty || p.Id == p_id).Select(p => p.Panel).OfType<T>().FirstOrDefault();
    }
}
