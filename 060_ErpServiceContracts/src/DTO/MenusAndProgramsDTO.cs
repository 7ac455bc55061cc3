/*
 * Bundles a menu list with a program list. Both are set only through the constructor, because
 * their setters are private.
 */
using System.Collections.Generic;

namespace ErpService.Contracts.DTO
{
    public class MenusAndProgramsDTO
    {
        public MenusAndProgramsDTO(List<ERPMenuDTO> eRPMenus, List<MyjalvoTraSystemDTO> jalvoTraPrograms)
        {
            // The lists are stored as given, not copied, so later changes a caller makes to them
            // show through here.
            this.ERPMenus = eRPMenus;
            this.JalvoTraPrograms = jalvoTraPrograms;
        }

        public List<ERPMenuDTO> ERPMenus { get; private set; }
        public List<MyjalvoTraSystemDTO> JalvoTraPrograms { get; private set; }
    }
}
