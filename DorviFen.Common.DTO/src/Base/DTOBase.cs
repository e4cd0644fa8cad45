using System;
using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.Base
{
    /// <summary>
    /// Base of every DTO: an identifier of type T. An integer id is valid when positive, a string
    /// id when it is not empty, any other id when it is set.
    /// </summary>
    [DataContract]
    public abstract class DTOBase<T>
    {
        [DataMember]
        public virtual T Id { get; set; }

        public virtual bool IsValidId
        {
            get
            {
                object id = Id;
                if (id is int)
                {
                    return (int)id > 0;
                }
                if (id is string)
                {
                    return !string.IsNullOrEmpty((string)id);
                }
                return id != null;
            }
        }

        public virtual void SetInvalidId()
        {
            if (typeof(T) == typeof(int))
            {
                Id = (T)(object)(-1);
            }
            else
            {
                Id = default(T);
            }
        }
    }
}
