/*
 * Defines blueprint and menu-blocker assets, the scene's construction state, and a site, stage and
 * element tree whose elements gain build progress. A site holds its stages and a stage holds its
 * elements. Each constructor writes itself into its children's back-reference, so an element
 * reaches the scene manager through Stage.Site. Hit on an element reads the three cheat flags on
 * that manager and either adds progress to the element or completes it, its stage or the whole
 * site. The UI controller records which radial-menu blockers are unlocked, and its scheme asset
 * creates that controller.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Logic;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ElleLia.VF.Construction.Data
{
    public class ConstructionBlueprintSO : DatabaseElementSO { }

    public class ConstructionBlueprintsDatabaseSO : DatabaseSO<ConstructionBlueprintSO> { }

    /// <summary>
    /// Keeps a part of the construction radial menu locked.
    /// </summary>
    public class ConstructionMenuBlockerSO : DatabaseElementSO { }

    public class ConstructionMenuBlockerDatabaseSO : DatabaseSO<ConstructionMenuBlockerSO> { }
}

namespace ElleLia.VF.Construction.Logic
{
    using ElleLia.VF.Construction.Data;

    public interface IConstructionSceneManager
    {
        /// <summary>
        /// Hit tests the three cheats from the widest scope down, so when several are on, the
        /// widest one decides.
        /// </summary>
        bool Cheat_FastConstruction { get; set; }

        bool Cheat_SuperFastConstruction { get; set; }

        bool Cheat_SuperSuperFastConstruction { get; set; }

        Dictionary<ConstructionBlueprintSO, List<Construction>> ConstructionsLookup { get; }

        void RemoveBlueprintFromLocked(ConstructionBlueprintSO p_blueprint);
    }

    public class ConstructionSceneManager : IConstructionSceneManager
    {
        public bool Cheat_FastConstruction { get; set; }

        public bool Cheat_SuperFastConstruction { get; set; }

        public bool Cheat_SuperSuperFastConstruction { get; set; }

        public Dictionary<ConstructionBlueprintSO, List<Construction>> ConstructionsLookup { get; } = new Dictionary<ConstructionBlueprintSO, List<Construction>>();

        /// <summary>
        /// Filled from a copy of the passed sequence, so later changes to that sequence do not
        /// reach it, and a blueprint passed twice is held once.
        /// </summary>
        public HashSet<ConstructionBlueprintSO> LockedBlueprints { get; }

        public ConstructionSceneManager(IEnumerable<ConstructionBlueprintSO> p_lockedBlueprints) => LockedBlueprints = new HashSet<ConstructionBlueprintSO>(p_lockedBlueprints);

        /// <summary>
        /// Removing a blueprint that is not locked does nothing, because the false result of
        /// HashSet.Remove is discarded.
        /// </summary>
        public void RemoveBlueprintFromLocked(ConstructionBlueprintSO p_blueprint) => LockedBlueprints.Remove(p_blueprint);
    }

    /// <summary>
    /// A placed construction; its Site is null once it is built.
    /// </summary>
    public class Construction
    {
        /// <summary>
        /// Nothing in the class sets this, so a new construction has a null Site until a caller
        /// assigns one.
        /// </summary>
        public ConstructionSite Site { get; set; }
    }

    public class ConstructionSite
    {
        public IConstructionSceneManager ConstructionSceneManager { get; }

        public ConstructionStage[] Stages { get; }

        /// <summary>
        /// The stages are stored as passed, not copied, and each stage's Site is overwritten to
        /// point here. A stage given to two sites ends up pointing at the later one.
        /// </summary>
        public ConstructionSite(IConstructionSceneManager p_constructionSceneManager, params ConstructionStage[] p_stages)
        {
            ConstructionSceneManager = p_constructionSceneManager;
            Stages = p_stages;
            foreach (ConstructionStage v_stage in p_stages)
            {
                v_stage.Site = this;
            }
        }
    }

    public class ConstructionStage
    {
        /// <summary>
        /// Written by the owning site's constructor. Hit on this stage's elements climbs through
        /// it, so it must be set before any element is hit.
        /// </summary>
        public ConstructionSite Site { get; set; }

        public ConstructionElement[] Elements { get; }

        /// <summary>
        /// The elements are stored as given, and each one gets its Stage back-link here, the first
        /// step of the path Hit climbs to reach the scene manager.
        /// </summary>
        public ConstructionStage(params ConstructionElement[] p_elements)
        {
            Elements = p_elements;
            foreach (ConstructionElement v_element in p_elements)
            {
                v_element.Stage = this;
            }
        }
    }

    public class ConstructionElement
    {
        public ConstructionStage Stage { get; set; }

        public bool IsUpgrade { get; }

        /// <summary>
        /// Upgrades start unavailable.
        /// </summary>
        public bool IsAvailable { get; private set; }

        /// <summary>
        /// From 0 to 1, where 1 is built.
        /// </summary>
        public float Progress { get; private set; }

        public ConstructionElement(bool p_isUpgrade)
        {
            IsUpgrade = p_isUpgrade;
            // Availability starts as the opposite of IsUpgrade: a plain element starts available,
            // while an upgrade stays unavailable until SetAvailability(true) is called.
            IsAvailable = !p_isUpgrade;
        }

        /// <summary>
        /// Availability is only stored here; Hit does not read it.
        /// </summary>
        public void SetAvailability(bool p_isAvailable) => IsAvailable = p_isAvailable;

        /// <summary>
        /// Adds the progress; the construction cheats build this element, its stage or the whole site instead.
        /// </summary>
        public void Hit(float p_progress)
        {
            // Requires the element to be on a stage and that stage to be on a site, because both
            // links are dereferenced here.
            IConstructionSceneManager v_manager = Stage.Site.ConstructionSceneManager;
            // SuperSuperFast selects every element of every stage on the site, SuperFast selects
            // every element of this stage, and Fast selects only this element. Null means no cheat
            // is on.
            IEnumerable<ConstructionElement> v_built = v_manager.Cheat_SuperSuperFastConstruction ? Stage.Site.Stages.SelectMany(s => s.Elements)
                : v_manager.Cheat_SuperFastConstruction ? Stage.Elements
                : v_manager.Cheat_FastConstruction ? new[] { this }
                : null;

            if (v_built == null)
            {
                // Without a cheat, progress is capped at 1: at 0.8, a hit of 0.5 gives 1, not 1.3.
                Progress = Mathf.Min(1, Progress + p_progress);
                return;
            }

            // Under any cheat, p_progress is not used. Each selected element goes straight to 1,
            // whether or not it is available.
            foreach (ConstructionElement v_element in v_built)
            {
                v_element.Progress = 1;
            }
        }
    }
}

namespace ElleLia.VF.Construction.Presentation
{
    using ElleLia.VF.Construction.Data;

    public class ConstructionUIController : PanelController
    {
        /// <summary>
        /// Unlocking the same blocker twice keeps a single entry.
        /// </summary>
        public HashSet<ConstructionMenuBlockerSO> UnlockedBlockers { get; } = new HashSet<ConstructionMenuBlockerSO>();

        public ConstructionUIController(ref PanelControllerBaseData p_baseData) : base(ref p_baseData) { }

        public void UnlockBlocker(ConstructionMenuBlockerSO p_blocker) => UnlockedBlockers.Add(p_blocker);
    }

    public class ConstructionUIControllerSchemeSO : PanelControllerSchemeSO
    {
        /// <summary>
        /// Overrides the scheme's factory so that it yields a ConstructionUIController built from
        /// the given base data.
        /// </summary>
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData) => new ConstructionUIController(ref p_baseData);
    }
}
