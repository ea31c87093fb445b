/*
 * Reads the VCNINFO.INI entry of an archive to find one application's file name, drive type (the
 * Target key) and firmware id (the FW_ID key). ReadInfoByApplicationId parses the entry as an INI
 * file, lists the Application1, Application2, … keys of the [Applications] section and picks the
 * section whose AppId matches. ReadInfoByApplicationNumber instead scans the raw lines: it takes
 * the value of ApplicationN= as the file name, then reads Target= and FW_ID= from the lines after
 * a line that contains that name in brackets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GARDEZO.Common.Utils.Ini;
using GARDEZO.Core.Platform.IO.Compression;

namespace GARDEZO.Device.NXBase.Drive.Utils {
    class VcnInfo {
        public string FileName { get; set; }
        public string ApplicationDriveType { get; set; }
        public string ApplicationFwId { get; set; }
    }

    static class VcnInfoHandler {
        #region strings

        private const string ApplicationEntry = "Application{0}=";
        private const string TargetEntry = "Target=";
        private const string FwIdEntry = "FW_ID=";
        internal const string VcnInfoEntry = "VCNINFO.INI";

        private const string Applications = "Applications";
        private const string ApplicationX = "Application{0}";
        private const string AppId = "AppId";
        private const string FwId = "FW_ID";
        private const string Target = "Target";

        #endregion

        /// <summary>
        /// Returns null when the archive has no VCNINFO.INI entry or when no application section is
        /// selected.
        /// </summary>
        public static VcnInfo ReadInfoByApplicationId(IArchive archive, string applicationId) {
            VcnInfo info = new VcnInfo();

            IArchiveEntry vcnInfoEntry = archive.GetEntry(VcnInfoEntry);
            if(vcnInfoEntry == null)
                return null;

            var vcnInfo = new IniFile(vcnInfoEntry.Content, ";");

            List<string> applications = new List<string>();

            // Probes Application1 through Application9 and stops at the first missing key, so a
            // gap in the numbering hides every later entry.
            for(int j = 1; j < 10; j++) {
                var app = vcnInfo.GetValue(Applications, string.Format(ApplicationX, j));
                if(app == null)
                    break;
                applications.Add(app);
            }

            string currentApp = null;
            
            // With exactly one application it is chosen without comparing AppId; with none, the
            // loop below finds nothing and null is returned.
            if(applications.Count == 1) {
                currentApp = applications[0];
            } else {
                foreach(var s in applications) {
                    var id = vcnInfo.GetValue(s, AppId);
                    // The comparison is an exact, case-sensitive string match.
                    if(id != null && id.Equals(applicationId)) {
                        currentApp = s;
                        break;
                    }
                }
            }

            if(currentApp == null)
                return null;

            info.ApplicationDriveType = vcnInfo.GetValue(currentApp, Target);
            info.ApplicationFwId = vcnInfo.GetValue(currentApp, FwId);
            // Formatting ApplicationX with an empty string gives the key "Application", so the
            // file name is read from that key inside the chosen section.
            info.FileName = vcnInfo.GetValue(currentApp, string.Format(ApplicationX, ""));

            return info;
        }

        /// <summary>
        /// Expects the entry to exist: a null result from GetEntry makes the Content access throw.
        /// When nothing matches, the info object is returned with null fields rather than null.
        /// </summary>
        public static VcnInfo ReadInfoByApplicationNumber(IArchive archive, int applicationNumber = 1) {
            bool targetReached = false;
            var info = new VcnInfo();

            using(var vcnInfo = new StreamReader(new MemoryStream(archive.GetEntry(VcnInfoEntry).Content))) {
                while(!vcnInfo.EndOfStream) {
                    var line = vcnInfo.ReadLine();

                    if(line == null)
                        continue;

                    // All spaces are removed first, so "Application1 = a.vcn" still matches the
                    // "Application1=" prefix.
                    line = line.Replace(" ", "");

                    // Only the first matching line sets the file name; for applicationNumber 2 the
                    // prefix is "Application2=". The "=" keeps "Application1=" from matching
                    // "Application10=".
                    if(line.StartsWith(string.Format(ApplicationEntry, applicationNumber))
                       && info.FileName == null) {
                        info.FileName = line.Replace(string.Format(ApplicationEntry, applicationNumber), "");
                    } else if(line.Contains(string.Format("[{0}]", info.FileName))) {
                        targetReached = true;
                        continue;
                    }

                    // Once reached, targetReached stays true to the end of the text, so the first
                    // Target= and FW_ID= lines after the header win, even if they come from a
                    // later section.
                    if(targetReached) {
                        if(line.StartsWith(TargetEntry)
                           && info.ApplicationDriveType == null) {
                            info.ApplicationDriveType = line.Replace(" ", "")
                                .Replace(TargetEntry, "");
                        } else if(line.StartsWith(FwIdEntry)
                                  && info.ApplicationFwId == null) {
                            info.ApplicationFwId = line.Replace(" ", "")
                                .Replace(FwIdEntry, "");
                        }
                    }
                }
            }

            return info;
        }
    }
}
