/*
 * Holds a role: its ID, name, description, nullable permission flag, the FunctionsCollection of
 * functions it contains, and flags for display and editing. Clone copies the role with cloned
 * functions. CloneReadOnly also marks the copy read-only. ToDto flattens the role into a Role that
 * carries function IDs. ImageSource maps the editing State to a status icon path.
 */
using Caliburn.Micro;
using IdentityService.DTO;
using RoleSystem.ViewModels;
using System.Linq;
using System.Windows.Media;


namespace RoleSystem.Models
{
    public class RoleModel : Screen
    {
        #region CTORS

        public RoleModel()
        {
            // Functions starts as an empty collection, so Clone and ToDto can enumerate it as long
            // as no caller later sets it to null.
            Functions = new FunctionsCollection();
        }

        #endregion

        #region PROPERTIES

        public int? ID { get; set; }
        public string Name { get; set; }
        public bool? PermissionType { get; set; }
        public string Description { get; set; }
        public FunctionsCollection Functions { get; set; }
        public ModifyState State { get; set; }
        public bool Ownership { get; set; }
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Clone(true) resets State to UnModified before ReadOnly is set here. Clone itself never
        /// copies ReadOnly, so a plain clone starts editable.
        /// </summary>
        public RoleModel CloneReadOnly()
        {
            var clone = Clone(true);
            clone.ReadOnly = true;
            return clone;
        }

        /// <summary>
        /// Hidden, CanDragDrop and the background settings are not copied; each function is cloned
        /// with the same resetModifiedState.
        /// </summary>
        public RoleModel Clone(bool resetModifiedState)
        {
            var clone = new RoleModel
            {
                ID = ID,
                Name = Name,
                Description = Description,
                Functions = new FunctionsCollection(Functions.Select(x=>x.Clone(resetModifiedState))),
                PermissionType = PermissionType,
                State = resetModifiedState? ModifyState.UnModified : State,
                Ownership = Ownership
            };
            return clone;
        }

        /// <summary>
        /// PermissionType and every function ID are read with Value, so a null permission, or a
        /// function whose ID is null, throws InvalidOperationException.
        /// </summary>
        public Role ToDto()
        {
            var dto = new Role
            {
                ID = ID,
                Name = Name,
                Description = Description,
                RoleFunctions = Functions.Select(x => x.ID.Value).ToArray(),
                Permission = PermissionType.Value
            };
            return dto;
        }

        /// <summary>
        /// Recomputed from State on each read. State is an auto-property without notification, so
        /// changing it alone doesn't refresh this binding.
        /// </summary>
        public string ImageSource
        {
            get {
                switch (State)
                {
                    case ModifyState.Create: return "pack://application:,,,/RoleSystem;component/Images/ChangeQueryInsertResults_16x.png";
                    case ModifyState.Changed: return "pack://application:,,,/RoleSystem;component/Images/ChangeQueryUpdateQuery_16x.png";
                    case ModifyState.Delete: return "pack://application:,,,/RoleSystem;component/Images/ChangeQueryDeleteQuery_16x.png";
                    default: return null;
                }
            }
        }

        public bool Hidden { get; internal set; }
        public bool CanDragDrop { get; set; }
        public bool HasCustomBackground { get; set; }
        public Brush CustomBackground { get; set; }

        #endregion
    }
}
