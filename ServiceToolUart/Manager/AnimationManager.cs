/*
 * Loads animation definitions once from a localized file and, for a given animation and input
 * value, picks the motion collection whose trigger matches. Load reads the XML, optionally expands
 * each entity with Inflate, and sorts the result. GetAnimation and GetMotionCollection look
 * entries up and require Load to have run first.
 */
using System;
using System.Linq;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;

namespace ServiceToolUart.Manager
{
    public class AnimationManager
    {
        #region Variable

        private readonly string _path;
        private AnimationCollection? _collection;

        #endregion // Variable

        #region Constructor

        public AnimationManager()
        {
            this._path = LocalizeUtil.GetLocalizedPath("Animation", false);
        }

        #endregion // Constructor

        #region PublicMethod

        public void Load(bool inflating = true)
        {
            // Loading happens once per instance; later calls return at once, even if inflating
            // differs from the first call.
            if (this._collection is not null)
            {
                return;
            }

            var serializer = new GenericXmlSerializer<AnimationCollection>();
            this._collection = serializer.ReadObject(this._path);

            if (inflating)
            {
                // Each entity may inflate into several, so the collection is rebuilt from the
                // flattened result instead of being edited in place.
                var animations = this._collection.SelectMany(entity => entity.Inflate()).ToArray();
                this._collection.Clear();
                this._collection.AddRange(animations);
            }

            this._collection.Sort();
        }

        public AnimationEntity GetAnimation(string identifier)
        {
            return this._collection!.GetEntity(identifier)!;
        }

        public MotionCollection? GetMotionCollection(string identifier, string value)
        {
            return this.GetMotionCollection(this.GetAnimation(identifier), value);
        }

        /// <summary>
        /// Triggers are tested in list order and the first match is returned. A trigger whose text
        /// is "Else" is remembered, the last one winning, and used only when no trigger matched. A
        /// null animation, or no match with no Else trigger, returns null.
        /// </summary>
        public MotionCollection? GetMotionCollection(AnimationEntity animation, string value)
        {
            if (animation is null)
            {
                return null;
            }

            TriggerEntity? elseEntity = null;
            foreach (var triggerEntity in animation.Items)
            {
                switch(triggerEntity.CompareMethod)
                {
                    case CompareMethod.Equal:
                        // Only Equal ignores case; Contains, StartWith and EndWith compare
                        // case-sensitively.
                        if (string.Equals(triggerEntity.Trigger, value, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return triggerEntity.Items;
                        }
                        break;
                    case CompareMethod.Contains:
                        if (value.Contains(triggerEntity.Trigger))
                        {
                            return triggerEntity.Items;
                        }
                        break;
                    case CompareMethod.StartWith:
                        if (value.StartsWith(triggerEntity.Trigger))
                        {
                            return triggerEntity.Items;
                        }
                        break;
                    case CompareMethod.EndWith:
                        if (value.EndsWith(triggerEntity.Trigger))
                        {
                            return triggerEntity.Items;
                        }
                        break;
                    case CompareMethod.Regex:
                        if (triggerEntity.RegexTrigger.IsMatch(value))
                        {
                            return triggerEntity.Items;
                        }
                        break;
                }

                // This check runs after the compare switch, so an Else trigger can still match
                // first through its own compare method, for example Equal against the value
                // "else".
                if (string.Equals(triggerEntity.Trigger, "Else", StringComparison.InvariantCultureIgnoreCase))
                {
                    elseEntity = triggerEntity;
                }
            }

            if (elseEntity is not null)
            {
                return elseEntity.Items;
            }

            return null;
        }

        #endregion // PublicMethod
    }
}
