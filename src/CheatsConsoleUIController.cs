using System;

namespace ElleLia.VF.Cheats.Logic
{
    /// <summary>
    /// Shared metadata for every console command; Id, Description and Format are fixed at
    /// construction and never change afterwards.
    /// </summary>
    public class CheatCommandBase
    {
        public string Id { get; }
        public string Description { get; }
        public string Format { get; }

        public CheatCommandBase(string p_id, string p_description, string p_format)
        {
            Id = p_id;
            Description = p_description;
            Format = p_format;
        }
    }

    public class CheatCommand : CheatCommandBase
    {
        private readonly Action _action;

        public CheatCommand(string p_id, string p_description, string p_format, Action p_action) : base(p_id, p_description, p_format)
        {
            _action = p_action;
        }

        public void Invoke()
        {
            // A null action is allowed and makes Invoke a no-op.
            _action?.Invoke();
        }
    }

    /// <summary>
    /// IsActive always starts false and is never flipped by Invoke, so callers must update it
    /// themselves around each call.
    /// </summary>
    public class CheatCommandToggle : CheatCommand
    {
        public bool IsActive { get; set; }

        public CheatCommandToggle(string p_id, string p_description, string p_format, Action p_action) : base(p_id, p_description, p_format, p_action)
        {
            IsActive = false;
        }
    }

    /// <summary>
    /// Parameterized command; converting typed text into T happens outside this class, which only
    /// forwards the value.
    /// </summary>
    public class CheatCommandParam<T> : CheatCommandBase
    {
        private readonly Action<T> _action;

        public CheatCommandParam(string p_id, string p_description, string p_format, Action<T> p_action) : base(p_id, p_description, p_format)
        {
            _action = p_action;
        }

        public void Invoke(T p_param)
        {
            _action?.Invoke(p_param);
        }
    }

    /// <summary>
    /// Two-parameter variant; like the others, a null action makes Invoke do nothing.
    /// </summary>
    public class CheatCommandParam<T1, T2> : CheatCommandBase
    {
        private readonly Action<T1, T2> _action;

        public CheatCommandParam(string p_id, string p_description, string p_format, Action<T1, T2> p_action) : base(p_id, p_description, p_format)
        {
            _action = p_action;
        }

        public void Invoke(T1 p_param1, T2 p_param2)
        {
            _action?.Invoke(p_param1, p_param2);
        }
    }

}
