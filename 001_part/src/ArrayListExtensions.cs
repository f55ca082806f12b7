/*
 * Copies an untyped ArrayList into a new generic List<T>, casting each element.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ArrayListExtensions {

    public static List<T> ToList<T>(this ArrayList arrayList) {
        var listReference = new List<T>(arrayList.Count);
        // An element that is not a T throws InvalidCastException.
        foreach (T item in arrayList) {
            listReference.Add(item);
        }
        return listReference;
    }
}
