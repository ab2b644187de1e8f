/*
 * Tests the MVVM base classes for validation, saving, dialogs, selection grids and checked lists.
 * Small subclasses set up each case: Person combines a data annotation, a ValidateProperty
 * override and added rules; Node links two models in a cycle; CheckedNames adds a server check
 * stubbed by ServerAnswer. Rows and SingleRows expose the selection commands. Changing a property
 * through SetPropertyValue validates it, and SaveCommand validates before Save, then raises Saved
 * and CloseInvoked in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.CheckedListBox;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

using Xunit;

using ValidationError = Com.Torsatra.ServiceManager.UIComponents.WPF.Validation.ValidationError;

namespace Com.Torsatra.ServiceManager.Tests.UIComponents
{
    /// <summary>
    /// The MVVM bases (validation, save, dialogs, selection grids, checked lists).
    /// </summary>
    public class ViewModelBaseTests
    {
        /// <summary>
        /// Reports one error of the given type only when the value is null, and nothing otherwise.
        /// </summary>
        private class Rule : IValidationRule
        {
            private readonly string error;
            private readonly ErrorType errorType;

            public Rule(string error, ErrorType errorType = ErrorType.Error)
            {
                this.error = error;
                this.errorType = errorType;
            }

            /// <summary>
            /// An iterator, so the error is created only when the result is enumerated.
            /// </summary>
            public IEnumerable<ValidationError> Validate(object value)
            {
                if (value == null)
                {
                    yield return new ValidationError(error, false, errorType);
                }
            }
        }

        private class Person : SaveViewModel
        {
            private string name;
            private string nickname;

            public readonly List<string> Calls = new List<string>();

            public Person()
            {
                // Records both events so that the tests can check their order after Save.
                Saved += _ => Calls.Add("saved");
                CloseInvoked += () => Calls.Add("close");
            }

            [Required(ErrorMessage = "Name is required")]
            public string Name
            {
                get => name;
                set => SetPropertyValue(ref name, value);
            }

            public string Nickname
            {
                get => nickname;
                set => SetPropertyValue(ref nickname, value);
            }

            protected override void Save()
            {
                Calls.Add("save");
            }

            /// <summary>
            /// Adds a custom error for a null Name or for bad. For null the test expects only the
            /// annotation message, so the first source that reports an error is the only one kept.
            /// </summary>
            protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
            {
                if (propertyName == nameof(Name) && (Name == null || Name == "bad"))
                {
                    yield return new ValidationError("custom", false);
                }
            }
        }

        private class Row : BaseViewModel
        {
            public Row(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }

        private class Rows : MultiSelectionViewModel<Row>
        {
            private int created;

            protected override Row CreateItem()
            {
                // The counter is per instance, so new rows are named new1, new2 and so on.
                return new Row("new" + ++created);
            }

            public void Insert() => InsertItemCommand.Execute(null);

            public void Delete() => DeleteSelectedItemsCommand.Execute(null);
        }

        /// <summary>
        /// Requires a Name and may refer to another node, which lets two nodes form a cycle.
        /// </summary>
        private class Node : BaseValidateViewModel
        {
            [Required]
            public string Name { get; set; }

            public Node Other { get; set; }
        }

        private class SingleRows : SingleSelectionViewModel<Row>
        {
        }

        /// <summary>
        /// RunValidationCall stands in for a server check and returns ServerAnswer. Save counts its
        /// calls and reports success through OnSave.
        /// </summary>
        private class CheckedNames : AsyncValidateSaveViewModel, IAsyncValidationViewModel
        {
            public bool ServerAnswer = true;
            public int Saves;
            private string name = "x";

            public string Name
            {
                get => name;
                set => SetPropertyValue(ref name, value);
            }

            public Task<bool> RunValidationCall() => Task.FromResult(ServerAnswer);

            protected override Task Save()
            {
                Saves++;
                OnSave(true);
                return Task.CompletedTask;
            }

            /// <summary>
            /// Opens the protected save path so the test can wait for it to finish.
            /// </summary>
            public Task SaveNow() => SaveInternal();
        }

        [Fact]
        public void SaveViewModelSavesOnlyValidInputThenAnnouncesAndCloses()
        {
            var person = new Person();

            // With no Name, nothing is saved and no event is raised.
            person.SaveCommand.Execute(null);
            Assert.Empty(person.Calls);
            Assert.False(person.IsValid);

            person.Name = "Ann";
            person.SaveCommand.Execute(null);
            // Valid data runs Save, then the Saved event, then the close request.
            Assert.Equal(new[] { "save", "saved", "close" }, person.Calls);
        }

        [Fact]
        public void FirstReportingSourceWinsAndErrorsClearOnNextValidValue()
        {
            var person = new Person();
            person.AddValidationRules(nameof(Person.Nickname), new Rule("nickname missing", ErrorType.Warning));

            person.Name = "x";
            // Name is set and then cleared so that SetPropertyValue sees a change and validates.
            // Both the annotation and the custom check fail for null, and only the annotation
            // message is expected.
            person.Name = null;
            var nameErrors = person.GetErrors(nameof(Person.Name)).Cast<ValidationErrors>().Single();
            Assert.Equal("Name is required", nameErrors.Errors.Single().Error);

            person.Name = "bad";
            Assert.Equal("custom", person.GetErrors(nameof(Person.Name)).Cast<ValidationErrors>().Single().Errors.Single().Error);
            // A valid value removes every stored error for the property, including the earlier
            // custom one.
            person.Name = "good";
            Assert.Empty(person.GetErrors(nameof(Person.Name)));
            Assert.False(person.HasErrors);

            // Rules may be added only once for each property. A call with no rules throws, and
            // validating an unknown property name throws TorsatraException.
            Assert.Throws<ArgumentException>(() => person.AddValidationRules(nameof(Person.Nickname), new Rule("again")));
            Assert.Throws<ArgumentNullException>(() => person.AddValidationRules(nameof(Person.Nickname)));
            Assert.Throws<TorsatraException>(() => person.Validate("Unknown"));
        }

        [Fact]
        public void WarningsAloneKeepTheModelValidAndReadOnlyDropsUnmarkedErrors()
        {
            var person = new Person { Name = "Ann" };
            person.AddValidationRules(nameof(Person.Nickname), new Rule("nickname missing", ErrorType.Warning));

            // The Nickname rule only warns, so Validate returns true while HasErrors still reports
            // the warning.
            Assert.True(person.Validate());
            Assert.True(person.HasErrors);

            // Once IsReadOnly is set, clearing Name stores none of its errors.
            person.IsReadOnly = true;
            person.Name = null;
            Assert.Empty(person.GetErrors(nameof(Person.Name)));
        }

        [Fact]
        public void NestedModelsReferringToEachOtherAreValidatedOnceEach()
        {
            var parent = new Node { Name = "parent" };
            var child = new Node { Other = parent };
            parent.Other = child;

            // The two nodes refer to each other, and Validate still finishes. The unnamed child
            // makes the parent invalid until it gets a name.
            Assert.False(parent.Validate());
            Assert.False(child.IsValid);
            child.Name = "child";
            Assert.True(parent.Validate());
        }

        [Fact]
        public void AsyncValidateSaveRunsBothChecksAndSavesOnlyWhenBothPass()
        {
            // A false server answer alone is enough to block Save.
            var model = new CheckedNames { ServerAnswer = false };
            model.SaveNow().Wait();
            Assert.Equal(0, model.Saves);

            model.ServerAnswer = true;
            model.Name = null;
            // The server now passes, but a local rule on the null Name blocks Save and marks the
            // model invalid.
            model.AddValidationRules(nameof(CheckedNames.Name), new Rule("name missing"));
            model.SaveNow().Wait();
            Assert.Equal(0, model.Saves);
            Assert.False(model.IsValid);

            model.Name = "y";
            var closed = false;
            model.CloseInvoked += () => closed = true;
            // Both checks pass, so Save runs once and the model asks to close.
            model.SaveNow().Wait();
            Assert.Equal(1, model.Saves);
            Assert.True(closed);
        }

        private class Reason : DialogViewModel
        {
            [Required]
            public string Text { get; set; }
        }

        [Fact]
        public void DialogResultIsNullForInvalidInputAndTrueAfterValidSave()
        {
            // DialogResult starts at false. An invalid save resets it to null, and a valid save
            // sets it to true.
            var dialog = new Reason { DialogResult = false };
            dialog.SaveCommand.Execute(null);
            Assert.Null(dialog.DialogResult);

            dialog.Text = "because";
            dialog.SaveCommand.Execute(null);
            Assert.True(dialog.DialogResult);
        }

        [Fact]
        public void MultiSelectionInsertsAfterSelectionAndSelectsNeighbourAfterDelete()
        {
            var rows = new Rows();
            var a = new Row("a");
            var b = new Row("b");
            var c = new Row("c");
            // Adding items selects the first of them.
            rows.AddItems(new[] { a, b, c });
            Assert.Equal(new[] { a }, rows.SelectedItems);

            rows.SelectItems(new[] { b });
            // The new row goes right after the selected b and becomes the only selection.
            rows.Insert();
            Assert.Equal(new[] { "a", "b", "new1", "c" }, rows.Items.Select(row => row.Name));
            Assert.Equal("new1", rows.SelectedItems.Single().Name);

            // The foreign row is not in the list and is ignored, which leaves b and new1 selected.
            rows.SelectItems(new[] { b, rows.Items[2], new Row("foreign") });
            Assert.Equal(2, rows.SelectedItems.Count);
            // Deleting b and new1 selects a, the row above the topmost deleted row.
            rows.Delete();
            Assert.Equal(new[] { a, c }, rows.Items);
            Assert.Equal(new[] { a }, rows.SelectedItems);

            rows.SelectItems(rows.Items.ToList());
            // With every row deleted there is nothing left to select, so the delete command is
            // disabled.
            rows.Delete();
            Assert.Empty(rows.Items);
            Assert.False(rows.DeleteSelectedItemsCommand.CanExecute(null));

            // Selected bottom first, the neighbour is still the row above the topmost one.
            var d = new Row("d");
            rows.AddItems(new[] { a, b, c, d });
            rows.SelectItems(new[] { c, b });
            rows.Delete();
            Assert.Equal(new[] { a }, rows.SelectedItems);
        }

        [Fact]
        public void SingleSelectionMovesAndDeletesAndRejectsEmptyInput()
        {
            var rows = new SingleRows();
            var a = new Row("a");
            var b = new Row("b");
            rows.AddItems(new[] { a, b });
            // The first row is selected on add, and as the top row it cannot move up.
            Assert.Same(a, rows.SelectedItem);
            Assert.False(rows.MoveItemUpCommand.CanExecute(null));

            // Moving a down swaps it with b, and a stays selected.
            rows.MoveItemDownCommand.Execute(null);
            Assert.Equal(new[] { b, a }, rows.Items);
            Assert.Same(a, rows.SelectedItem);

            // Deleting selects the remaining neighbour, and deleting the last row leaves no
            // selection.
            rows.DeleteSelectedItemCommand.Execute(null);
            Assert.Same(b, rows.SelectedItem);
            rows.DeleteSelectedItemCommand.Execute(null);
            Assert.Null(rows.SelectedItem);

            // An empty list of items is rejected.
            Assert.Throws<TorsatraException>(() => rows.AddItems(new Row[0]));
        }

        [Fact]
        public void CheckedListKeepsTriStateFlagInStepWithSelection()
        {
            var list = new SelectedItemsViewModel<int>();
            // After Init the tri-state flag says all items are selected while GetSelectedItems is
            // empty, so an empty result covers every item.
            list.Init(new Dictionary<int, string> { { 1, "one" }, { 2, "two" }, { 3, "three" } });
            Assert.True(list.AllItemsSelected);
            Assert.Empty(list.GetSelectedItems());

            // Selecting one of the three items puts the flag in its third state, null.
            list.SelectedItems = new[] { 2 };
            Assert.Null(list.AllItemsSelected);
            Assert.Equal(new[] { 2 }, list.GetSelectedItems());

            // Clearing the flag sets the selection itself to null.
            list.AllItemsSelected = false;
            Assert.Null(list.SelectedItems);

            // An empty selection counts as all items: the flag returns to true and all three items
            // are selected.
            list.SetSelectedItems(new int[0]);
            Assert.True(list.AllItemsSelected);
            Assert.Equal(3, list.SelectedItems.Count);
        }
    }
}
