/*
 * One serializable contact entry: its TypeOfContact kind is read-only, while the Valid flag and
 * the Display text can be set.
 */
using com.mivenia.family.businessobjects.person.enums;
using System;
using System.Runtime.CompilerServices;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.interfaces
{
    public interface IContact : ISerializable
    {
        TypeOfContact Type { get; }

        Boolean Valid { get; set; }

        String Display { get; set;} 
    }
}
