/*
 * Database-connection factory whose only method always throws NotImplementedException, whatever
 * bytes are passed in.
 */
using System;
using GARDEZO.Core.Platform.Data;

namespace GARDEZO.Platform.Data
{
    public class DbConnectionFactory : IDbConnectionFactory
    {
        public IDbConnection CreateMdbConnection(byte[] databaseFile)
        {
            throw new NotImplementedException("Not implemented for PCL version!");
        }
    }
}
