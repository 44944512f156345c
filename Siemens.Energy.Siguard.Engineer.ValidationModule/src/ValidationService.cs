/*
 * Collects validators registered at run time and runs them all when StartValidation is called
 * directly or the STARTVALIDATION topic fires. The results replace the previous set in one
 * assignment. "OnNewValidationResult" then announces them, and if none is an error a second global
 * event carries the time of the run. GetValidationInfo and ErrorCount always read the latest
 * completed run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Siemens.Energy.Siguard.Engineer.Common.Interfaces;
using Siemens.Energy.Siguard.Engineer.Infrastructure.Interface;

namespace Siemens.Energy.Siguard.Engineer.ValidationModule
{
    /// <summary>
    /// Keeps the validators of the services and runs them all on "StartValidation": the results
    /// go out with "OnNewValidationResult", and a run without errors allows activation.
    /// </summary>
    [Service(typeof(IValidationService))]
    public class ValidationService : IValidationService
    {
        /// <summary>
        /// Duplicates are allowed: a validator added twice runs twice, and RemoveValidation drops
        /// one copy per call.
        /// </summary>
        private readonly List<IValidator> _validators = new List<IValidator>();
        private List<ValidationInfo> _validationInfo = new List<ValidationInfo>();

        public void AddValidator(IValidator Validator)
        {
            _validators.Add(Validator);
        }

        public void RemoveValidation(IValidator Validator)
        {
            _validators.Remove(Validator);
        }

        [EventSubscription(EventTopicNames.STARTVALIDATION)]
        public void OnStartValidation(object sender, EventArgs e)
        {
            StartValidation();
        }

        public void StartValidation()
        {
            List<ValidationInfo> validationInfo = new List<ValidationInfo>();
            // ToArray takes a snapshot, so a validator that adds or removes validators during
            // Validate doesn't break the loop.
            foreach (IValidator validator in _validators.ToArray())
            {
                validationInfo.AddRange(validator.Validate());
            }
            // Swapping in the finished list means readers never see a half-filled result; if a
            // validator throws, the old results stay.
            _validationInfo = validationInfo;
            NewValidationResult(this, EventArgs.Empty);
            // Only Error messages count, so other message types don't block activation, and a run
            // with no validators allows it.
            if (ErrorCount() == 0)
            {
                ActivationAllowed(this, new EventArgs<DateTime>(DateTime.Now));
            }
        }

        public int ErrorCount()
        {
            return _validationInfo.Count(info => info.ValidationType == eValidationMsgType.Error);
        }

        public List<ValidationInfo> GetValidationInfo()
        {
            // Returns the stored list itself; since each run assigns a new list, a list obtained
            // earlier keeps the older results.
            return _validationInfo;
        }

        [EventPublication("OnNewValidationResult", PublicationScope.Global)]
        public event EventHandler<EventArgs> NewValidationResult;

        [EventPublication("You may activate now. ", PublicationScope.Global)]
        public event EventHandler<EventArgs<DateTime>> ActivationAllowed;
    }
}
