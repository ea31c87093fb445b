/*
 * Describes a container: two 16-bit configuration data sizes, a type code, a version, project,
 * operator and company names, a timestamp and a sealed flag. Every member is settable.
 */
using System;

namespace GARDEZO.Core.Safety.Container {
    public interface IContainerMetaData {      
        ushort SizeOfConfData { get; set; }
        
        ushort SizeOfConfData2 { get; set; }
        
        string TypeCode { get; set; }
        
        Version Version { get; set; }
        
        string ProjectName { get; set; }
        
        string OperatorName { get; set; }
        
        string CompanyName { get; set; }
        
        DateTime TimeStamp { get; set; }
        
        bool IsSealed { get; set; }
    }
}
