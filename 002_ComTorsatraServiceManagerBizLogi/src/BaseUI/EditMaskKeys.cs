namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// The named edit masks a property can carry through EditMaskStringAttribute.
    /// </summary>
    public enum EditMaskKeys
    {
        /// <summary>
        /// A password: never shown in clear text.
        /// </summary>
        Password,

        /// <summary>
        /// A role id: reports show it masked.
        /// </summary>
        RoleGuid,

        /// <summary>
        /// The AccEmail edit mask.
        /// </summary>
        AccEmail,

        /// <summary>
        /// The Address edit mask.
        /// </summary>
        Address,

        /// <summary>
        /// The AlphaNumeric edit mask.
        /// </summary>
        AlphaNumeric,

        /// <summary>
        /// The AlphaNumericNoSpace edit mask.
        /// </summary>
        AlphaNumericNoSpace,

        /// <summary>
        /// The AlphanumHyphenSpaceLowerUpper edit mask.
        /// </summary>
        AlphanumHyphenSpaceLowerUpper,

        /// <summary>
        /// The Any edit mask.
        /// </summary>
        Any,

        /// <summary>
        /// The BASE_NAME edit mask.
        /// </summary>
        BASE_NAME,

        /// <summary>
        /// The CharALLNoTrailSpace edit mask.
        /// </summary>
        CharALLNoTrailSpace,

        /// <summary>
        /// The CharFilter edit mask.
        /// </summary>
        CharFilter,

        /// <summary>
        /// The City edit mask.
        /// </summary>
        City,

        /// <summary>
        /// The Currency edit mask.
        /// </summary>
        Currency,

        /// <summary>
        /// The ENTERPRISE_GUID edit mask.
        /// </summary>
        ENTERPRISE_GUID,

        /// <summary>
        /// The EXACT_MATCH_EDIT_MASK edit mask.
        /// </summary>
        EXACT_MATCH_EDIT_MASK,

        /// <summary>
        /// The Email edit mask.
        /// </summary>
        Email,

        /// <summary>
        /// The FullText edit mask.
        /// </summary>
        FullText,

        /// <summary>
        /// The Guid edit mask.
        /// </summary>
        Guid,

        /// <summary>
        /// The INT_LIST edit mask.
        /// </summary>
        INT_LIST,

        /// <summary>
        /// The IP edit mask.
        /// </summary>
        IP,

        /// <summary>
        /// The IP_ADDRESS edit mask.
        /// </summary>
        IP_ADDRESS,

        /// <summary>
        /// The Letters edit mask.
        /// </summary>
        Letters,

        /// <summary>
        /// The Login edit mask.
        /// </summary>
        Login,

        /// <summary>
        /// The MANY_SINGLE_LOGINS_CASH_ADMIN edit mask.
        /// </summary>
        MANY_SINGLE_LOGINS_CASH_ADMIN,

        /// <summary>
        /// The MONEY edit mask.
        /// </summary>
        MONEY,

        /// <summary>
        /// The Money edit mask.
        /// </summary>
        Money,

        /// <summary>
        /// The Name edit mask.
        /// </summary>
        Name,

        /// <summary>
        /// The NumericNullable edit mask.
        /// </summary>
        NumericNullable,

        /// <summary>
        /// The NumericRange edit mask.
        /// </summary>
        NumericRange,

        /// <summary>
        /// The Phone edit mask.
        /// </summary>
        Phone,

        /// <summary>
        /// The PlayerAccountMaskEditMask edit mask.
        /// </summary>
        PlayerAccountMaskEditMask,

        /// <summary>
        /// The PlayerSSN edit mask.
        /// </summary>
        PlayerSSN,

        /// <summary>
        /// The PostalCode edit mask.
        /// </summary>
        PostalCode,

        /// <summary>
        /// The QueryExpression edit mask.
        /// </summary>
        QueryExpression,

        /// <summary>
        /// The SHORT_HEX_GUID edit mask.
        /// </summary>
        SHORT_HEX_GUID,

        /// <summary>
        /// The ShortId edit mask.
        /// </summary>
        ShortId,

        /// <summary>
        /// The State edit mask.
        /// </summary>
        State,

        /// <summary>
        /// The Text edit mask.
        /// </summary>
        Text,

        /// <summary>
        /// The Url edit mask.
        /// </summary>
        Url,

        /// <summary>
        /// The WORD_LIST edit mask.
        /// </summary>
        WORD_LIST
    }
}
