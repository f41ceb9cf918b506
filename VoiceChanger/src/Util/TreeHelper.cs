/*
 * Collects, depth first, each visual-tree descendant of an element that is an instance of a given
 * runtime type, cast to T; every child is searched further whether or not it matched.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace VoiceChanger.Util
{
    public static class TreeHelper
    {
        /// <summary>
        /// Every descendant of obj in the visual tree that is of the type typename.
        /// </summary>
        public static List<T> GetChildObjects<T>(DependencyObject obj, Type typename) where T : DependencyObject
        {
            List<T> childList = new List<T>();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                // Matching uses typename, not T, so typename must be T or a type derived from it
                // for the cast below to succeed.
                if (typename.IsInstanceOfType(child))
                {
                    childList.Add((T)child);
                }
                // Runs after the add, so a match precedes its own matching descendants.
                childList.AddRange(GetChildObjects<T>(child, typename));
            }
            return childList;
        }
    }
}
