/*
 * Adapts a message template DTO for the screens without holding any state of its own: the model
 * keeps only the DTO reference from its constructor, so two models built on the same DTO see each
 * other's edits.
 */
namespace MessageTemplates.Model
{
    using System.Collections.Generic;

    using Communicator.Services.DTO;

    /// <summary>
    /// A message template for the screens. Every property reads and writes the wrapped DTO, so
    /// the DTO handed to the repository carries the edits.
    /// </summary>
    public class MessageTemplateModel
    {
        public MessageTemplateModel(MessageTemplate dto)
        {
            DTO = dto;
        }

        /// <summary>
        /// Get-only, so a model stays bound to one DTO for its whole life; there is no null check,
        /// and any property read on a model built with null throws NullReferenceException.
        /// </summary>
        public MessageTemplate DTO { get; }

        public int ID => DTO.ID;

        public string Name
        {
            get => DTO.Name;
            set => DTO.Name = value;
        }

        public string Subject
        {
            get => DTO.Subject;
            set => DTO.Subject = value;
        }

        public string Text
        {
            get => DTO.Text;
            set => DTO.Text = value;
        }

        public bool IsGlobal
        {
            get => DTO.IsGlobal;
            set => DTO.IsGlobal = value;
        }

        public bool IsLocation
        {
            get => DTO.IsLocation;
            set => DTO.IsLocation = value;
        }

        public bool IsPrivate
        {
            get => DTO.IsPrivate;
            set => DTO.IsPrivate = value;
        }

        public bool IsEmployee
        {
            get => DTO.IsEmployee;
            set => DTO.IsEmployee = value;
        }

        public List<TemplateLocation> Locations => DTO.Locations;

        public List<TemplateEmployee> Employees => DTO.Employees;
    }
}
