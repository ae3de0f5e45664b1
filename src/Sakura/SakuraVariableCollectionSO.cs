/*
 * A ScriptableObject asset that groups variable assets under one name, description and persistence
 * type, and checks that the group is consistent. When the asset is enabled, Init fills in
 * placeholder text and Undefined persistence if the name is empty. The Reset Values context menu
 * applies the same defaults every time. CheckPersistence and CheckContainingCollection each return
 * a pass or fail and give an explanation through their out message.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Sakura
{
    [Serializable]
    [CreateAssetMenu(
        fileName = "CollectionNameHere - (Variable Collection)"
      , menuName = "Variable/Collection"
      , order = 1)]
    public class SakuraVariableCollectionSO : CustomScriptableObject
    {
        #region Editor Variables

        [Space(15)]
        public BaseSakuraVariableSO.EVariablePersistenceType groupPersistenceType;

        [Space(10)]
        public string groupName = string.Empty;
        [TextArea(10, 15)]
        public string groupDescription = string.Empty;

        /// <summary>
        /// Hidden from the default inspector; both checks walk this list and treat an empty list as
        /// a failure.
        /// </summary>
        [HideInInspector]
        public List<BaseSakuraVariableSO> collectionItems = new List<BaseSakuraVariableSO>();

        #endregion

        #region Methods

        /// <summary>
        /// Runs from the asset's context menu in the editor and overwrites the name, description
        /// and persistence type, and replaces the item list with an empty one.
        /// </summary>
        [ContextMenu("Reset Values")]
        protected virtual void ResetValues()
        {
            this.groupName = "Unspecified";
            this.groupDescription = "[Group References]\n- [ExampleClass] InstanceName\n\n[Description]\n";
            this.groupPersistenceType = BaseSakuraVariableSO.EVariablePersistenceType.Undefined;
            this.collectionItems = new List<BaseSakuraVariableSO>();
        }

        /// <summary>
        /// An empty group name marks an asset that has not been set up, and it gets the same
        /// defaults as ResetValues; an asset that already has a name keeps its values. The base
        /// Init runs first.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            if (this.groupName.Equals(string.Empty))
            {
                this.groupName = "Unspecified";
                this.groupDescription = "[Group References]\n- [ExampleClass] InstanceName\n\n[Description]\n";
                this.groupPersistenceType = BaseSakuraVariableSO.EVariablePersistenceType.Undefined;
                this.collectionItems = new List<BaseSakuraVariableSO>();
            }
        }

        /// <summary>
        /// Unity calls OnEnable when the asset is created or loaded, so the defaults are in place
        /// before the asset is used.
        /// </summary>
        private void OnEnable()
        {
            this.Init();
        }

        /// <summary>
        /// The checks run in order: Undefined group persistence, then an empty list, then each item
        /// until the first mismatch. Example: a Temporal collection holding Temporal,
        /// ImmediatePersistent and Temporal items stops at the second item and names it in the
        /// message.
        /// </summary>
        public bool CheckPersistence(out string message)
        {
            if (this.groupPersistenceType == (BaseSakuraVariableSO.EVariablePersistenceType.Undefined))
            {
                message = "Collection needs to have a different persistence, other than: " + BaseSakuraVariableSO.EVariablePersistenceType.Undefined + ".";
                return false;
            }
            if (this.collectionItems.Count <= 0)
            {
                message = "Collection CANNOT be empty.";
                return false;
            }
            bool success = true;
            BaseSakuraVariableSO notCorrectSO = null;
            try
            {
                // A null item throws NullReferenceException when its persistenceType is read, and
                // the catch below turns that into a "null elements" message.
                foreach (BaseSakuraVariableSO variable in this.collectionItems)
                {
                    if (variable.persistenceType != this.groupPersistenceType)
                    {
                        success = false;
                        notCorrectSO = variable;
                        break;
                    }
                }
                if (!success)
                {
                    if (notCorrectSO != null)
                    {
                        message = "Custom Variable Collection SO - \"" + notCorrectSO.variableName + "\" is of persistence type: \"" + notCorrectSO.persistenceType + "\" on a \"" + this.groupPersistenceType + "\" collection. Please correct.";
                        return false;
                    }
                    else
                    {
                        message = "Custom Variable Collection SO - There are missing references in the \"" + this.groupName + "\" collection. Please correct.";
                        return false;
                    }
                }
                else
                {
                    message = "Custom Variable Collection SO - Collection \"" + this.groupName + "\" 's values are all the correct persistence.";
                    return true;
                }
            }
            catch (NullReferenceException)
            {
                message = "Custom Variable Collection SO - Collection \"" + this.groupName + "\" 's has null elements. Please correct.";
                return false;
            }
        }

        /// <summary>
        /// Follows the same pattern as CheckPersistence, but there is no Undefined check, so only
        /// an empty list fails before the loop.
        /// </summary>
        public bool CheckContainingCollection(out string message)
        {
            if (this.collectionItems.Count <= 0)
            {
                message = "Collection CANNOT be empty.";
                return false;
            }
            bool success = true;
            BaseSakuraVariableSO notCorrectSO = null;
            try
            {
                foreach (BaseSakuraVariableSO variable in this.collectionItems)
                {
                    // An item fails if its containingCollection is unset or points at another
                    // collection, and the message tells the two cases apart.
                    if (variable.containingCollection != this)
                    {
                        success = false;
                        notCorrectSO = variable;
                        break;
                    }
                }
                if (!success)
                {
                    if (notCorrectSO != null)
                    {
                        message = "Custom Variable Collection SO - Variable \"" + notCorrectSO.variableName + (notCorrectSO.containingCollection == null 
                                                                                                                ? "\" doesn't have its collection set " 
                                                                                                                : "\" has a containing collection value of \"" + notCorrectSO.containingCollection.groupName + 
                                                                                                                    "\"") + 
                                         " and yet is contained in collection: \"" + this.groupName + "\". Please correct.";
                        return false;
                    }
                    else
                    {
                        message = "Custom Variable Collection SO - There are missing references in the \"" + this.groupName + "\" collection. Please correct.";
                        return false;
                    }
                }
                else
                {
                    message = "Custom Variable Collection SO - Collection \"" + this.groupName + "\" 's values are all in the correct collection (itself).";
                    return true;
                }
            }
            catch (NullReferenceException)
            {
                message = "Custom Variable Collection SO - Collection \"" + this.groupName + "\" 's has null elements. Please correct.";
                return false;
            }
        }

        #endregion
    }
}
