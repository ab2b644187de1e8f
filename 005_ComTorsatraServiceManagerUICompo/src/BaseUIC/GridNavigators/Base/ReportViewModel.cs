using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base
{
    /// <summary>
    /// Базовая вью-модель для всех отчетов
    /// </summary>
    public abstract class ReportViewModel : BaseViewModel
    {
        /// <summary>
        /// Инициализация
        /// </summary>
        public abstract void Init();

        /// <summary>
        /// Добавление данных
        /// </summary>
        /// <param name="objects"></param>
        public abstract void AddData(IReadOnlyList<BLBase> objects);

        /// <summary>
        /// Заполнен ли
        /// </summary>
        public abstract bool IsFilled { get; }

        /// <summary>
        /// Применение данных
        /// </summary>
        public abstract void ApplyData();

        /// <summary>
        /// Очистить данные
        /// </summary>
        public abstract void ClearData();

        /// <summary>
        /// Обновить данные
        /// </summary>
        public virtual void UpdateData(IReadOnlyList<BLBase> objects)
        {
            // By default an update is a full clear followed by a fresh add; override to update in
            // place.
            RefreshData(objects);
        }

        /// <summary>
        /// Обновить данные
        /// </summary>
        /// <param name="objects"></param>
        public void RefreshData(IReadOnlyList<BLBase> objects)
        {
            // Clearing comes first so the added objects replace, rather than append to, the
            // current rows.
            ClearData();
            AddData(objects);
        }

        /// <summary>
        /// Очистка ресурсов
        /// </summary>
        public abstract void Clear();
    }
}
