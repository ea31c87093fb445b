/*
 * Abstract base for menu elements backed by cached data tables. Each element keeps a reference to
 * its own table and one to its parent's, and resolves them through the cached data table service
 * on every access rather than holding the tables. The constructor rejects a null index, factory,
 * service or logger with ArgumentException, but accepts a null parent reference.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data.DataTable;
using System;

namespace GARDEZO.Device.Base.Drive
{
	public abstract class MenuElementBase
	{
		private readonly ICachedDataTableService _cachedDataTableService;

		public string MenuIndex
		{
			get;
			set;
		}

		public IReference Reference
		{
			get;
			private set;
		}

		protected IReference MtrIndexInParent
		{
			get;
			private set;
		}

		protected IDataElementFactory DataElementFactory
		{
			get;
			private set;
		}

		protected ILogger Logger
		{
			get;
			private set;
		}

		public bool IsLoaded
		{
			get;
			private set;
		}

		/// <summary>
		/// Unlike ThisTable, reading this also sets IsLoaded to true once the cache returns a
		/// table; nothing here ever resets IsLoaded to false.
		/// </summary>
		protected IDataTable ElementTable
		{
			get
			{
				var table = _cachedDataTableService.GetCachedTable(Reference);
				if (table != null)
				{
					IsLoaded = true;
				}

				return table;
			}
		}

		protected MenuElementBase(IReference indexInParent, IReference index, ICachedDataTableService cachedDataTableService, IDataElementFactory dataElementFactory, ILogger logger)
		{
			if (index == null || dataElementFactory == null || cachedDataTableService == null || logger == null)
			{
				throw new ArgumentException("DataElement cannot be initialized with null argument.");
			}

			Reference = index;
			MtrIndexInParent = indexInParent;
			_cachedDataTableService = cachedDataTableService;
			DataElementFactory = dataElementFactory;
			Logger = logger;
		}

		public IDataTable ThisTable
		{
			get
			{
				return _cachedDataTableService.GetCachedTable(Reference);
			}
		}

		public IDataTable ParentTable
		{
			get
			{
				return _cachedDataTableService.GetCachedTable(MtrIndexInParent);
			}
		}
	}
}
