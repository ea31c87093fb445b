/*
 * Holds the validation record: operator and company names, a timestamp, validation and
 * verification comments and an IsValidated flag. Clear takes no arguments and returns nothing.
 */
using System;

namespace GARDEZO.Core.Safety.Container {
    public interface IValidationInformation {
        string OperatorName { get; set; }
        
        string CompanyName { get; set; }
        
        DateTime TimeStamp { get; set; }
        
        string ValidationComment { get; set; }
        
        string VerificationComment { get; set; }
        
        bool IsValidated { get; set; }

        void Clear();
    }
}
