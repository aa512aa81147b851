/*
 * Keeps the catalogue of acquisition environment types as id and name pairs, and gates edits to
 * acquisition profiles behind the audit trail service. AcqEnvTypeList treats the name as the key:
 * Add, Merge and GetAcqEnvId all look entries up by name, while NextAcqEnvId hands out ids above
 * the current maximum. AuditTrailManager is a single shared instance. Its Allow methods ask for a
 * change reason and queue an entry for each approved change. The caller must then call Save to
 * write the queued entries, or Quit to drop them.
 */
using System.Collections.Generic;
using System.Linq;
using CommonControls.EnhancedSecurity;

namespace DRALAREN.Lanritro.AcquisitionEnvironment
{
    /// <summary>
    /// Holds an id and a name that never change after construction; the type is compared by value
    /// through Equals below.
    /// </summary>
    public class AcqEnvType : System.IEquatable<AcqEnvType>
    {
        private readonly int _id;
        private readonly string _name;

        public AcqEnvType(int acqEnvId, string acqEnvName)
        {
            _id = acqEnvId;
            _name = acqEnvName;
        }

        public int Id { get { return _id; } }

        public string Name { get { return _name; } }


        /// <summary>
        /// Both fields must match, and names are compared ordinally. A type with the same name but
        /// a different id is not equal here, although the list's name lookups treat it as a
        /// duplicate.
        /// </summary>
        public bool Equals(AcqEnvType other)
        {
            if (other.Id != Id)
                return false;

            if (other.Name != Name)
                return false;

            return true;
        }
    }

    public class AcqEnvTypeList
    {
        private readonly List<AcqEnvType> _acqEnvTypeList;

        public AcqEnvTypeList()
        {
            // Default set with ids 0 to 4. The controller's default items reuse these ids and
            // names, for example 2 for Helium KED.
            _acqEnvTypeList = new List<AcqEnvType>
                         {
                             new AcqEnvType(0, "Standard"),
                             new AcqEnvType(1, "Ammonia DRC"),
                             new AcqEnvType(2, "Helium KED"),
                             new AcqEnvType(3, "Methane DRC"),
                             new AcqEnvType(4, "Oxygen DRC"),
                         };
        }

        public AcqEnvTypeList(List<AcqEnvType> acqEnvTypeList)
        {
            // Copies the entries into a new list, so later Add or Remove calls here leave the
            // caller's list object unchanged. The AcqEnvType instances themselves are shared.
            _acqEnvTypeList = new List<AcqEnvType>();
            foreach (var acqEnvType in acqEnvTypeList)
            {
                _acqEnvTypeList.Add(acqEnvType);
            }
        }

        public int NextAcqEnvId
        {
            get
            {
                // Appending -1 keeps Max from throwing on an empty list, which then yields 0. With
                // the default ids 0 to 4 the result is 5. Gaps are not reused: ids {0, 7} give 8.
                var listIds = _acqEnvTypeList.Select(acqEnvType => acqEnvType.Id).Concat(new[]{-1});
                return listIds.Max() + 1;
            }
        }

        /// <summary>
        /// Adds an AcqEnv type to the list, if the type value is not already there, respecting the
        /// internal logic imposed by the addition. Returns the ID of the current AcqEnv type
        /// </summary>
        /// <param name="newAcqEnvType"></param>
        /// <returns></returns>
        public int Add(AcqEnvType newAcqEnvType)
        {
            // Duplicates are found by name only. If the name exists, the existing id is returned
            // and the new item's id is ignored. For example, adding (9, "Helium KED") to the
            // default list returns 2 and adds nothing.
            var foundAcqEnvId = GetAcqEnvId(newAcqEnvType.Name);
            if (-1 == foundAcqEnvId)
            {
                _acqEnvTypeList.Add(newAcqEnvType);
                foundAcqEnvId = newAcqEnvType.Id;
            }
            return foundAcqEnvId;
        }

        public void Remove(string profileName)
        {
            // ToList takes a snapshot of the matches first, because removing from the list while
            // enumerating it would throw. Every entry with that exact name is removed.
            foreach (var acqEnvType in _acqEnvTypeList.Where(acqEnvType => acqEnvType.Name == profileName).ToList())
            {
                _acqEnvTypeList.Remove(acqEnvType);
            }
        }

        public List<AcqEnvType> ToList()
        {
            // Returns the internal list itself, so a caller that adds or removes through it
            // changes this object and bypasses the name check in Add.
            return _acqEnvTypeList;
        }

        /// <summary>
        /// Merge the current object with a supplied one of a similar type.
        /// If values used in one object are not present in the current one the new
        /// object will be added.  
        /// </summary>
        /// <param name="acqEnvTypeList"></param>
        public void Merge(AcqEnvTypeList acqEnvTypeList)
        {
            // Entries are added by name only and keep their own ids, so a merged type can share an
            // id with an existing type of a different name.
            foreach (var acqEnvType in acqEnvTypeList.ToList())
            {
                if (-1 == GetAcqEnvId(acqEnvType.Name))
                    _acqEnvTypeList.Add(acqEnvType);
            }
        }

        /// <summary>
        /// Gets the acquisition type ID for the given acquisition name. 
        /// Returns -1 if name could not be found in the list.
        /// </summary>
        /// <param name="acqName"></param>
        /// <returns></returns>
        public int GetAcqEnvId(string acqName)
        {
            // Linear search in which the first entry with an exact, case-sensitive name match
            // wins.
            foreach (var acqEnvType in _acqEnvTypeList)
            {
                if (acqName == acqEnvType.Name)
                {
                    return acqEnvType.Id;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// Shared through the static Instance, because the constructor is private. Approved changes
    /// accumulate in AuditTrail until Save or Quit.
    /// </summary>
    public class AuditTrailManager
    {
        public static AuditTrailManager Instance = new AuditTrailManager();
        private List<AuditTrailEntry> AuditTrail = new List<AuditTrailEntry>();

        private AuditTrailManager()
        {
        }

        private bool AllowAcqProfileChange(string acqEnvName, AcqEnvProfileAction profileAction, string actionInfo)
        {
            var changeAllowed = true;
            // With security disabled, every change is allowed and nothing is queued.
            if (AuditTrailServiceLocator.AuditTrailService.IsSecurityEnabled)
            {
                // Asks the audit service for a change reason. Only an accepted or automatically
                // accepted challenge lets the change through, and that challenge is stored with
                // the entry for Save.
                var challenge = AuditTrailServiceLocator.AuditTrailService.GetChangeReason(
                    ESOperationType.AcquisitionProfileCtrl, ESPermissionIndex.Change);
                if (challenge.ChallengeResult == ESChallenge_Result.Accepted ||
                    challenge.ChallengeResult == ESChallenge_Result.AutomaticallyAccepted)
                {
                    AuditTrail.Add(new AuditTrailEntry()
                    {
                        Action = profileAction,
                        ActionInfo = actionInfo,
                        AcqEnvName = acqEnvName,
                        Challenge = challenge
                    });
                }
                else
                {
                    changeAllowed = false;
                }
            }

            return changeAllowed;
        }

        public bool AllowCreateAcquisitionProfile(string profile)
        {
            var actionInfo = string.Format(Properties.Resources.CreateAcquisitionProfile, profile);
            return AllowAcqProfileChange(profile, AcqEnvProfileAction.Create, actionInfo);
        }

        public bool AllowRemoveAcquisitionProfile(string profile)
        {
            var actionInfo = string.Format(Properties.Resources.RemoveAcquisitionProfile, profile);
            return AllowAcqProfileChange(profile, AcqEnvProfileAction.Remove, actionInfo);
        }

        public bool AllowFlowDelayChange(string profile, int value)
        {
            var actionInfo = string.Format(Properties.Resources.FlowDelayChanged, profile, value);
            return AllowAcqProfileChange(profile, AcqEnvProfileAction.Flow, actionInfo);
        }

        public bool AllowSettlingDelayChange(string profile, int value)
        {
            var actionInfo = string.Format(Properties.Resources.SettlingDelayChanged, profile, value);
            return AllowAcqProfileChange(profile, AcqEnvProfileAction.Settling, actionInfo);
        }

        public bool AllowPressurizeDelayChange(int value)
        {
            var actionInfo = string.Format(Properties.Resources.PressurizeDelayChanged, value);
            // Pressurize, exhaust and channel delays are not tied to a profile, so the entry's
            // environment name is empty.
            return AllowAcqProfileChange("", AcqEnvProfileAction.Pressurize, actionInfo);
        }

        public bool AllowExhaustDelayChange(int value)
        {
            var actionInfo = string.Format(Properties.Resources.ExhaustDelayChanged, value);
            return AllowAcqProfileChange("", AcqEnvProfileAction.Exhaust, actionInfo);
        }

        public bool AllowChannelDelayChange(int value)
        {
            var actionInfo = string.Format(Properties.Resources.ChannelDelayChanged, value);
            return AllowAcqProfileChange("", AcqEnvProfileAction.Channel, actionInfo);
        }

        public void Save()
        {
            if (AuditTrailServiceLocator.AuditTrailService.IsSecurityEnabled)
            {
                // Writes entries in the order the changes were approved, each with an empty Guid.
                // The queue is then emptied so the entries are not written twice.
                foreach (var entry in AuditTrail)
                {
                    AuditTrailServiceLocator.AuditTrailService.WriteAuditTrail(entry.Challenge,
                        ESOperationType.AcquisitionProfileCtrl, entry.ActionInfo, System.Guid.Empty);
                }
                AuditTrail.Clear();
            }
        }

        public void Quit()
        {
            if (AuditTrailServiceLocator.AuditTrailService.IsSecurityEnabled)
            {
                // Drops the queued entries without writing them. With security off the queue is
                // already empty, because nothing is ever added then.
                AuditTrail.Clear();
            }
        }
    }

    public class AuditTrailEntry
    {
        public ESChallenge Challenge { get; set; }
        public AcqEnvProfileAction Action { get; set; }
        public string ActionInfo { get; set; }
        public string AcqEnvName { get; set; }
        public int Value { get; set; }
    }
}
