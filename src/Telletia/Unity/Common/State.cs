/*
 * A state built from three optional callbacks. Begin passes its parameter to the begin action,
 * Update and End call theirs, and any null action is skipped.
 */
using System;

namespace Telletia.Unity.Common
{
    public class State
    {
        #region Protected Variables
        protected Action<object> actBegin;
        protected Action actUpdate;
        protected Action actEnd;
        #endregion Protected Variables

        #region Constructors
        /// <summary>
        /// Leaves every action null, for subclasses that override Begin, Update and End instead.
        /// </summary>
        protected State()
        {
        }

        public State(string name, Action<object> begin, Action update, Action end)
        {
            actBegin = begin;
            actUpdate = update;
            actEnd = end;
        }

        public State(string name, Action<object> begin, Action update, Action end, object data)
            : this(name, begin, update, end)
        {
        }
        #endregion Constructors

        #region Methods
        public virtual void Begin(object param)
        {
            if (actBegin != null) actBegin(param);
        }

        public virtual void Update()
        {
            if (actUpdate != null) actUpdate();
        }

        public virtual void End()
        {
            if (actEnd != null) actEnd();
        }
        #endregion Methods
    }
}
