/*
 * Splits rule and formula text into tokens on demand for RuleParser. The cursor pos_ rests on the
 * last character of the token just produced and starts at -1, so readNextToken first steps
 * forward, skips whitespace, then reads one token. The string and number readers also leave pos_
 * on their last character to keep that rule. Tokens read early by lookahead are buffered and
 * handed out first by nextToken, and once end of input is reached every later read gives EOF.
 * encodeString writes the escaped form that readString reads back.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Rules
{
    /// <summary>
    /// Value holds the text of strings, numbers and identifiers, and is null for punctuation and
    /// keywords. Lenght is that text's length, or 1 when there is no text.
    /// </summary>
    internal class Token
    {
        public Token(TokenKind kind, int position) : this(kind, null, position)
        {
        }

        public Token(TokenKind kind, string value, int position)
        {
            Kind = kind;
            Value = value;
            Position = position;
            Lenght = value == null ? 1 : value.Length;
        }

        public TokenKind Kind { get; }
        public String Value { get; }
        public int Position { get; }
        public int Lenght { get; }
    }

    internal class Tokenizer
    {
        private readonly char[] chars_;
        private readonly int len_;
        private int pos_;

        private Token token_;
        private readonly List<Token> lookahead_;

        /// <summary>
        /// Lookup uses the default ordinal comparer, so "and" is a keyword while "AND" is an
        /// identifier.
        /// </summary>
        private static readonly IDictionary<String, TokenKind> keywords_;




        static Tokenizer()
        {
            keywords_ = new Dictionary<string, TokenKind>();

            keywords_["not"] = TokenKind.NOT;
            keywords_["and"] = TokenKind.AND;
            keywords_["or"] = TokenKind.OR;
            keywords_["default"] = TokenKind.DEFAULT;
            keywords_["true"] = TokenKind.TRUE;
            keywords_["false"] = TokenKind.FALSE;
        }







        public Tokenizer(String conditions)
        {
            len_ = conditions.Length;
            chars_ = new char[len_];
            chars_ = conditions.ToCharArray();
            // Starting before index 0 lets the first readNextToken step land on the first
            // character.
            pos_ = -1;
            token_ = null;
            lookahead_ = new List<Token>();
        }


        /// <summary>
        /// Reads tokens into the buffer until depth tokens are held. Once an EOF is buffered
        /// nothing more is read, and that EOF is returned for any deeper depth.
        /// </summary>
        public Token lookahead(int depth)
        {
            int idx = depth - 1;
            while (lookahead_.Count <= idx)
            {
                if (lookahead_.Count != 0)
                {
                    Token prev = lookahead_[lookahead_.Count - 1];
                    if (prev.Kind == TokenKind.EOF)
                        return prev;
                }

                lookahead_.Add(readNextToken());
            }

            return lookahead_[idx];
        }


        /// <summary>
        /// Serves a stored EOF first, then buffered tokens, then fresh reads. token_ also backs
        /// getString and position.
        /// </summary>
        public Token nextToken()
        {
            if (token_ != null && token_.Kind == TokenKind.EOF)
            {
                return token_;
            }

            if (lookahead_.Count > 0)
            {
                token_ = lookahead_[0];
                lookahead_.RemoveAt(0);
                return token_;
            }

            token_ = readNextToken();
            return token_;
        }


        private Token readNextToken()
        {
            // Guarding the increment keeps pos_ at len_ after the end, so repeated reads keep
            // producing EOF.
            if (pos_ < len_)
                pos_++;
            while (pos_ < len_ && char.IsWhiteSpace(chars_[pos_]))
                pos_++;

            if (pos_ >= len_)
            {
                return new Token(TokenKind.EOF, pos_);
            }

            char ch = chars_[pos_];
            switch (ch)
            {
                case '(':
                    return new Token(TokenKind.LPAREN, pos_);
                case ')':
                    return new Token(TokenKind.RPAREN, pos_);
                case '!':
                    return new Token(TokenKind.NOT, pos_);
                case '.':
                    return new Token(TokenKind.DOT, pos_);
                case ',':
                    return new Token(TokenKind.COMMA, pos_);
                case '&':
                    // For "&&" the cursor ends on the second '&' and the token starts at the
                    // first; a lone '&' or '|' falls through to the unexpected-character error.
                    if (pos_ + 1 < len_ && chars_[pos_ + 1] == '&')
                    {
                        pos_++;
                        return new Token(TokenKind.AND, pos_ - 1);
                    }
                    break;
                case '|':
                    if (pos_ + 1 < len_ && chars_[pos_ + 1] == '|')
                    {
                        pos_++;
                        return new Token(TokenKind.OR, pos_ - 1);
                    }
                    break;
                case '+':
                    return new Token(TokenKind.PLUS, pos_);
                case '-':
                    return new Token(TokenKind.MINUS, pos_);
                case '*':
                    return new Token(TokenKind.ASTERISK, pos_);
                case '/':
                    return new Token(TokenKind.SLASH, pos_);
                case '^':
                    return new Token(TokenKind.CIRCUMFLEX, pos_);
                default:
                    // Either quote character delimits a string. The token starts at the opening
                    // quote and holds the unescaped content.
                    if (ch == '\'' || ch == '"')
                    {
                        int start = pos_;
                        String value = readString(ch, start);
                        return new Token(TokenKind.STRING, value, start);
                    }
                    if (Char.IsDigit(ch))
                    {
                        int start = pos_;
                        String value = readNumber(start);
                        return new Token(TokenKind.NUMBER, value, start);
                    }
                    // Identifiers start with a letter and continue with letters, digits or '_', so
                    // "obj.x" yields obj, DOT, x.
                    if (char.IsLetter(ch))
                    {
                        int start = pos_;
                        while (pos_ + 1 < len_ && isIdentifierSymbol(chars_[pos_ + 1]))
                            pos_++;
                        string v = new String(chars_, start, pos_ - start + 1);
                        if (keywords_.ContainsKey(v))
                            return new Token(keywords_[v], start);
                        return new Token(TokenKind.IDENTIFIER, v, start);
                    }
                    break;
            }

            // Reports the character's position, with the whole input length as the length.
            throw new RuleSyntaxErrorException("Unexpected char '" + ch + "'", pos_, len_);
        }


        /// <summary>
        /// Entered on the opening delimiter. A backslash makes the next character literal, so
        /// 'it\'s' yields it's; the other quote character needs no escape.
        /// </summary>
        private String readString(char delim, int start)
        {
            pos_++;
            StringBuilder sb = new StringBuilder();
            bool skip = false;
            bool end = false;
            while (!end)
            {
                if (pos_ >= len_)
                    throw new RuleSyntaxErrorException("Unterminated string literal", pos_, len_);
                char ch = chars_[pos_++];
                if (skip)
                {
                    sb.Append(ch);
                    skip = false;
                }
                else if (ch == '\\')
                {
                    skip = true;
                }
                else if (ch == delim)
                {
                    end = true;
                    // Steps back so pos_ rests on the closing delimiter, as the cursor rule
                    // requires.
                    pos_--;
                }
                else
                {
                    sb.Append(ch);
                }
            }

            return sb.ToString();
        }


        /// <summary>
        /// Writes s between delimiters, putting a backslash before each backslash, delimiter and
        /// single quote; readString turns the result back into s.
        /// </summary>
        public static void encodeString(StringBuilder sb, string s, char delim)
        {
            sb.Append(delim);

            for (int i = 0, n = s.Length; i < n; i++)
            {
                char c = s[i];
                if (c == '\\')
                {
                    sb.Append("\\\\");
                }
                else if (c == delim)
                {
                    sb.Append('\\').Append(delim);
                }
                else if (c == '\'')
                {
                    sb.Append('\\').Append(c);
                }
                else
                {
                    sb.Append(c);
                }
            }

            sb.Append(delim);
        }


        /// <summary>
        /// Reads digits, then takes a fraction only when '.' is followed by a digit.
        /// </summary>
        private String readNumber(int start)
        {

            while (pos_ < len_ && char.IsDigit(chars_[pos_]))
                pos_++;

            if (pos_ == len_ || chars_[pos_] != '.')
            {
                // Back one from the first non-digit: "12+3" stops with pos_ on '2' and value "12".
                pos_--;
                return new String(chars_, start, pos_ - start + 1);
            }
            pos_++;

            if (pos_ == len_ || !char.IsDigit(chars_[pos_]))
            {
                // A '.' with no digit after it is not part of the number. Stepping back two leaves
                // pos_ on the last digit, so "1.x" gives number 1, DOT, identifier x.
                pos_ -= 2;
                return new String(chars_, start, pos_ - start + 1);
            }

            while (pos_ < len_ && char.IsDigit(chars_[pos_]))
            {
                pos_++;
            }
            pos_--;
            return new String(chars_, start, pos_ - start + 1);
        }


        private static bool isIdentifierSymbol(char ch)
        {
            return ch == '_' || char.IsLetterOrDigit(ch);
        }

        /// <summary>
        /// token_ is null until nextToken has been called.
        /// </summary>
        public String getString()
        {
            return token_.Value;
        }

        public int position()
        {
            return token_.Position;
        }
    }
}
