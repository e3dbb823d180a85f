namespace ElleLia.VF.Events.Logic
{
    public class EventsSceneManager
    {
        /// <summary>
        /// Whether events are randomized and triggered.
        /// </summary>
        public bool AreEventsActive { get; private set; } = true;

        public void SetEventsActivityState(bool p_isActive) => AreEventsActive = p_isActive;
    }
}
