/*
 * Makes a whole window read-only by searching its logical tree. Editor controls get IsReadOnly
 * set, and radio buttons are disabled. Simple buttons are disabled unless their Tag is
 * "NotReadOnly". The search looks through loading decorators and option views into their contents,
 * so controls hosted inside them are found too.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Com.Torsatra.ServiceManager.Reports.Common.CheckOption;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View
{
    public static class WindowHelper
    {
        public static void SetReadOnly(DependencyObject window)
        {
            SetReadOnly<TextEdit>(window);
            SetReadOnly<CheckEdit>(window);
            SetReadOnly<ButtonEdit>(window);
            SetReadOnly<OptionView>(window);
            SetReadOnly<ListBoxEdit>(window);

            SetDisable<RadioButton>(window);

            SetSimpleButtonSealed(window);
        }

        private static void SetReadOnly<T>(DependencyObject window)
            where T : DependencyObject
        {
            SetProperty<T>(window, "IsReadOnly", true);
        }

        private static void SetDisable<T>(DependencyObject window)
            where T : DependencyObject
        {
            SetProperty<T>(window, "IsEnabled", false);
        }

        private static void SetSimpleButtonSealed(DependencyObject window)
        {
            var simpleButtons = FindChildren<SimpleButton>(window).ToList();

            foreach (var button in simpleButtons)
            {
                // The "NotReadOnly" tag marks a button that stays usable in a read-only window.
                if ((string)button.Tag != "NotReadOnly")
                {
                    button.IsEnabled = false;
                }
            }
        }

        private static void SetProperty<T>(DependencyObject window, string propertyName, object value)
            where T : DependencyObject
        {
            var textEdits = FindChildren<T>(window).ToList();

            var type = typeof(T);
            foreach (var dependencyObject in textEdits)
            {
                // FromName returns null when the type has no such dependency property, and the ?.
                // then skips the control.
                DependencyPropertyDescriptor.FromName(propertyName, type, type)?.SetValue(dependencyObject, value);
            }
        }

        private static IEnumerable<T> FindChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj == null)
            {
                yield break;
            }

            foreach (var item in LogicalTreeHelper.GetChildren(depObj).OfType<DependencyObject>())
            {
                var child = item;
                // Each wrapper is replaced by the content it hosts before the type check and the
                // recursion, so the search continues inside the hosted view.
                if (child is LoadingDecoratorView loadingDecorator) child = loadingDecorator.View;
                if (child is OptionView optionView) child = optionView.OptionContent;
                if (child is T t)
                {
                    yield return t;
                }

                //depth-first search
                foreach (var viewChildren in FindChildren<T>(child))
                {
                    yield return viewChildren;
                }
            }
        }
    }
}
