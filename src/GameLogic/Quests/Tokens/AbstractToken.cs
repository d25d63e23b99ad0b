/*
 * Base for placeholder tokens kept as hidden assets under a quest. Each names a placeholder
 * string, a target goal and, for non-constant tokens, a property name. Subclasses return either
 * their fixed value or the result of GetPropertyValue. GetPropertyValue reads the named public
 * instance property by reflection, first on the goal record and then on the goal asset.
 */
using System;
using UnityEngine;
using HorseHotel.GameLogic.Quests.Goals;
using HorseHotel.GameLogic.Quests.Records;

namespace HorseHotel.GameLogic.Quests.Tokens
{
    public abstract class AbstractToken : ScriptableObject
    {
        [UnityEngine.SerializeField]
        string token;

        [UnityEngine.SerializeField, HideInInspector]
        QuestSettings parent;

        [UnityEngine.SerializeField, HideInInspector]
        protected bool constant = true;

        [UnityEngine.SerializeField, HideInInspector]
        AbstractQuestGoal targetGoal;

        [UnityEngine.SerializeField, HideInInspector]
        string propertyName;

        public string Token
        {
            get { return this.token; }
        }

        public string PropertyName
        {
            get { return this.propertyName; }
        }

        public AbstractQuestGoal TargetGoal
        {
            get { return this.targetGoal; }
        }

        protected virtual void OnEnable()
        {
            // Keeps token sub-assets out of the hierarchy view.
            this.hideFlags = HideFlags.HideInHierarchy;
        }

        /// <summary>
        /// record must not be null, since its type is read first. Returns null when neither type
        /// has the property; otherwise the value is turned into text with Convert.ToString.
        /// </summary>
        protected string GetPropertyValue(QuestGoalRecord record)
        {
            System.Reflection.PropertyInfo propertyInfo = record.GetType().GetProperty(this.PropertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            if(propertyInfo != null)
            {
                return System.Convert.ToString(propertyInfo.GetGetMethod().Invoke(record, null));
            }

            propertyInfo = this.TargetGoal.GetType().GetProperty(this.PropertyName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            if(propertyInfo != null)
            {
                return System.Convert.ToString(propertyInfo.GetGetMethod().Invoke(this.TargetGoal, null));
            }

            return null;
        }

        public abstract string GetValue(QuestGoalRecord record);
    }
}
