namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Rules
{
    /// <summary>
    /// The kinds of token of rules and formulas.
    /// </summary>
    internal enum TokenKind
    {
        EOF,
        IDENTIFIER,
        NUMBER,
        STRING,
        LPAREN,
        RPAREN,
        DOT,
        COMMA,
        NOT,
        AND,
        OR,
        DEFAULT,
        TRUE,
        FALSE,
        PLUS,
        MINUS,
        ASTERISK,
        SLASH,
        CIRCUMFLEX
    }
}
