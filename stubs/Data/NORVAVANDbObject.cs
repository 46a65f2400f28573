// Stand-in for the maker's data library (NORVAVAN.Data): the base of the database objects.
using System;
using System.Data;

namespace NORVAVAN.Data
{
    public abstract class NORVAVANDbObject
    {
        protected NORVAVANDbObject(IDbConnection connection) => throw new NotImplementedException();
        public abstract bool GetObjectByKey();
        public abstract bool UpdateObject();
    }
}
