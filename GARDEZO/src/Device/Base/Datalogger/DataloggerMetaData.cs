/*
 * Parses datalogger metadata from a stream during construction. The stream is read as a VdbFile,
 * its binary form is kept in InNativeFormat, and each DL_METADATA row becomes a name/value node.
 * Any exception is logged and swallowed, so a bad stream leaves Nodes empty or partly filled and
 * InNativeFormat possibly null.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Datalogger.Metadata;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.DataTable.Vdb;
using System;
using System.Collections.Generic;
using System.IO;

namespace GARDEZO.Device.Base.Datalogger
{
	public class DataloggerMetaData : IDataloggerMetaData
	{
		private readonly ILogger _logger;
		protected const string DataNameColumnName = "Name";
		protected const string DataValueColumnName = "Value";

		public DataloggerMetaData(Stream s, ILogger logger)
		{
			_logger = logger;
			ParseNodes(s);
		}

		private void ParseNodes(Stream s)
		{
			// Created before the try block so Nodes is never null, even when parsing fails on the
			// first step.
			Nodes = new List<IDataloggerMetaDataNode>();
			try
			{
				var file = new VdbFile(s);

				InNativeFormat = file.AsBinary;

				foreach (IDataTableRow info in file["DL_METADATA"].Rows)
				{
					var input = (GARDEZO.Core.Platform.Data.Collection.ICollection<object>)info;
					var dataName = input[DataNameColumnName].ToString();
					var dataValue = input[DataValueColumnName].ToString();
					Nodes.Add(new DataloggerMetadataNode(dataName, dataValue));
				}
			}
			catch (Exception e)
			{
				_logger.ErrorWithFormat("Error Occured while parsing MetaData table {0}", e.ToString());
			}
		}

		public IList<IDataloggerMetaDataNode> Nodes { get; private set; }

		public byte[] InNativeFormat { get; private set; }
	}
}
