/*
 * Walks the WPF visual tree in two directions. FindParent climbs through
 * VisualTreeHelper.GetParent to the nearest element of type T. FindControls recursively collects
 * every descendant of type T.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvvoNor.Utils.CommandBuilder
{
    public class VisualTreeHelperExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T FindParent<T>(DependencyObject control) where  T : DependencyObject
        {
            // The search is inclusive: if the control itself is a T it is returned without
            // climbing.
            T parent = control as T;
            if (parent == null)
            {
                DependencyObject tempParent = VisualTreeHelper.GetParent(control);
                while (tempParent != null)
                {
                    if (tempParent is T)
                    {
                        parent = tempParent as T;
                        break;
                    }
                    else
                    {
                        tempParent = VisualTreeHelper.GetParent(tempParent);
                    }
                }
            }
            // Returns null when neither the control nor any visual ancestor is a T.
            return parent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IList<T> FindControls<T>(Visual myVisual) where T : Visual
        {
            IList<T> controlsList = new List<T>();
            // Matches are collected pre-order, with the node first and then each child subtree in
            // child-index order.
            if (myVisual is T) controlsList.Add(myVisual as T);

            int count = VisualTreeHelper.GetChildrenCount(myVisual);
            for (var i = 0; i < count; i++)
            {
                var visual = VisualTreeHelper.GetChild(myVisual, i) as Visual;
                // Recursion goes as deep as the visual tree, and each level builds its own list
                // before copying it upward.
                var childItems = FindControls<T>(visual);
                foreach (var item in childItems)
                    controlsList.Add(item);
            }

            return controlsList;
        }
    }
}
