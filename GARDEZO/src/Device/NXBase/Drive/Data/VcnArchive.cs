/*
 * Wraps an archive so that VCN support data can be reached both as archive entries and as a
 * database. The abstract base forwards each entry operation to the wrapped archive unchanged and
 * fixes the comment text. Subclasses decide how GetDbConnection turns an application id into a
 * connection. The MDB variant reads the VCN info for that id, finds the entry named after the
 * info's file name plus ".mdb", and opens a connection over that entry's content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Core.Platform.Data;
using GARDEZO.Core.Platform.IO.Compression;
using GARDEZO.Device.NXBase.Drive.Utils;

namespace GARDEZO.Device.NXBase.Drive.Data
{
    public abstract class VcnArchive : IDbArchive
    {
        /// <summary>
        /// Protected so that subclasses can read the wrapped archive directly for info and database
        /// lookups.
        /// </summary>
        protected IArchive _underlying;

        public VcnArchive(IArchive underlying)
        {
            _underlying = underlying;
        }
        public abstract IDbConnection GetDbConnection(string currentId, IDbConnectionFactory dbFactory);

        #region IArchive Members

        public string ArchiveComment { get { return "VCN Archive"; } }
        public bool AddEntry(string pathInArchive, byte[] entryContent)
        {
            return _underlying.AddEntry(pathInArchive, entryContent);
        }

        public bool AddEntry(IArchiveEntry entry)
        {
            return _underlying.AddEntry(entry);
        }

        public void RemoveEntry(string pathInArchive)
        {
            _underlying.RemoveEntry(pathInArchive);
        }

        public IList<string> GetEntryList()
        {
            return _underlying.GetEntryList();
        }

        public IArchiveEntry GetEntry(string pathInArchive)
        {
            return _underlying.GetEntry(pathInArchive);
        }

        #endregion
    }

    public class VcnMdbArchive : VcnArchive
    {
        public VcnMdbArchive(IArchive underlying) : base(underlying)
        {

        }

        public override IDbConnection GetDbConnection(string currentId, IDbConnectionFactory dbFactory)
        {
            VcnInfo vcnInfo = VcnInfoHandler.ReadInfoByApplicationId(_underlying, currentId);
            // An application id with no VCN info throws instead of returning null.
            if (vcnInfo == null)
                throw new InvalidOperationException($"Application {currentId} not found from the support archive!");

            IArchiveEntry entry = null;
            string vcnDbFileName = vcnInfo.FileName.ToLower() + ".mdb";

            // Names are compared in lower case, so an info file name "App" matches an entry
            // "APP.MDB". The first match ends the search.
            foreach (string support in _underlying.GetEntryList())
            {
                if (support.ToLower().Equals(vcnDbFileName))
                {
                    entry = _underlying.GetEntry(support);
                    break;
                }
            }
            // NOTE: MDB Database needs Database file name
            if (entry == null)
                throw new InvalidOperationException($"Database file {vcnDbFileName} not found from support archive.");

            return dbFactory.CreateMdbConnection(entry.Content);
        }
    }
}
