using SwitchBox.Presentation;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SwitchBox.Interfaces
{
    /// <summary>
    /// Methods take and return SwitchBoxModel, whose Extension is a string. GetSwitchBox is the
    /// only one that takes the decimal form used by the service DTO, so callers must convert it the
    /// way the mapping profile does. Leg methods return the service's answer as a string.
    /// </summary>
    public interface ISwitchBoxService
    {
        /// <summary>
        /// Gets the list of switchBoxes
        /// </summary>
        /// <param name="company"></param>
        /// <returns></returns>
        Task<List<SwitchBoxModel>> GetSwitchBoxes(int company);

        /// <summary>
        /// Gets only one switchBox
        /// </summary>
        /// <param name="company"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        Task<SwitchBoxModel> GetSwitchBox(int company, decimal extension);

        /// <summary>
        /// Gets the switchbox active leg
        /// </summary>
        /// <param name="company"></param>
        /// <param name="extension"></param>
        /// <returns></returns>
        Task<string> GetSwitchBoxActiveLeg(int company, string extension);

        /// <summary>
        /// Updates or saves a switchBox
        /// </summary>
        /// <param name="switchBox"></param>
        /// <returns></returns>
        Task<bool> Save(SwitchBoxModel switchBox);

        /// <summary>
        /// Deletes a switchBox
        /// </summary>
        /// <param name="switchBox"></param>
        /// <returns></returns>
        Task<bool> Remove(SwitchBoxModel switchBox);

        /// <summary>
        /// Change the switchbox leg
        /// </summary>
        /// <param name="company"></param>
        /// <param name="extension"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        Task<string> SetSwitchBoxLeg(int company, string extension, string state);
    }
}
