namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// Статус обьекта, которому соответствует вставка, обнавление, удаление, без либо без обновления.
    /// </summary>
    public enum ObjectStatus
    {
        /// <summary>
        /// Normal (неизменный).
        /// </summary>
        Normal,
        /// <summary>
        /// Edited (изменен).
        /// </summary>
        Changed,
        /// <summary>
        /// New (Новый).
        /// </summary>
        Added,
        /// <summary>
        /// Deleted (Удалленный).
        /// </summary>
        Deleted,
        /// <summary>
        /// ChangedProperties has the implicit value 4. Normal, value 0, is the default for an unset
        /// field.
        /// </summary>
        ChangedProperties
    }
}
