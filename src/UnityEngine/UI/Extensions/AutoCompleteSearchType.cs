/*
 * Choice of autocomplete search method: array sort or LINQ.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.CodeDom;

namespace UnityEngine.UI.Extensions
{
    public enum AutoCompleteSearchType
    {
        ArraySort,
        Linq
    };
}
