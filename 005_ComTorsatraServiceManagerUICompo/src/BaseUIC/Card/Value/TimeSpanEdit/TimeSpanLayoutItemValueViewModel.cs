/*
 * Time span card value edited through a temporary TimeSpanViewModel. InitCommand creates the
 * editor and fills it from the current value. SaveValueCommand either writes the editor back or
 * discards it, and clears it in both cases.
 */
using System;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.TimeSpanEdit
{
    public class TimeSpanLayoutItemValueViewModel : SimpleValueLayoutItemValueViewModel<TimeSpan>
    {
        private TimeSpanViewModel timeSpanViewModel;

        public TimeSpanLayoutItemValueViewModel(TimeSpanFormatProvider formatProvider)
        {
            InitCommand = new DelegateCommand(Init);
            SaveValueCommand = new DelegateCommand<bool>(SaveValue);
            FormatProvider = formatProvider;
        }

        public IDelegateCommand InitCommand { get; }
        public IDelegateCommand SaveValueCommand { get; }
        public IFormatProvider FormatProvider { get; }

        public TimeSpanViewModel TimeSpanViewModel
        {
            get => timeSpanViewModel;
            private set => SetPropertyValue(ref timeSpanViewModel, value);
        }
        
        /// <summary>
        /// Drops seconds and smaller parts, so 1.02:03:45 is stored as 1.02:03:00.
        /// </summary>
        public override void SetValue(TimeSpan value)
        {
            base.SetValue(TimeSpanViewModel.CreateTimeSpan(value.Days, value.Hours, value.Minutes));
        }
        
        void Init()
        {
            TimeSpanViewModel = new TimeSpanViewModel();
            // Init must run before SaveValue(true), because SaveValue reads from this editor.
            TimeSpanViewModel.Init(Value);
        }

        void SaveValue(bool saved)
        {
            if (saved)
            {
                Value = TimeSpanViewModel.CreateTimeSpan();
            }
            
            // Cleared so that the next edit starts from a fresh editor.
            TimeSpanViewModel = null;
        }
    }
}
