/*
 * Parses text into two kinds of trees with a recursive-descent parser. The first kind is a boolean
 * rule built from object.method(...) calls joined by not, and, or and parentheses. The second is
 * an arithmetic formula, used on its own and as a call argument. Each static entry point creates a
 * fresh parser whose only state is the Tokenizer it reads, so one parse never sees another's
 * tokens. The grammar methods call each other from lowest to highest precedence, peek one token
 * ahead and consume through the nextToken helpers. Errors are RuleSyntaxErrorException, carrying
 * the offending token's position and length, and any text left after a full rule or formula is
 * rejected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Formulas;
using Com.Torsatra.ServiceManager.Utils;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Rules
{
    internal class RuleParser
    {
        /// <summary>
        /// Instances exist only inside parse and parseFormula, one per call.
        /// </summary>
        private RuleParser() { }

        public static IRuleNode parse(string code)
        {
            RuleParser parser = new RuleParser();
            return parser.parse0(code);
        }




        /// <summary>
        /// Set at the start of parse0 or parseFormula0 and read by every grammar method.
        /// </summary>
        private Tokenizer tokenizer;

        private IRuleNode parse0(String condition)
        {
            tokenizer = new Tokenizer(condition);

            IRuleNode node = Expression();

            // Expression stops at the first token it cannot use, so reading one more here rejects
            // trailing text: "a.b() c" fails at c instead of ignoring it.
            Token t = tokenizer.nextToken();
            if (t.Kind != TokenKind.EOF)
            {
                throw new RuleSyntaxErrorException("unexpected input after end of expression", t);
            }
            return node;
        }

        public static IFormulaNode parseFormula(String code)
        {
            RuleParser parser = new RuleParser();
            return parser.parseFormula0(code);
        }

        private IFormulaNode parseFormula0(String formula)
        {
            tokenizer = new Tokenizer(formula);

            IFormulaNode node = Formula();

            // Same end check as parse0, so "1 2" fails at the second number.
            Token t = tokenizer.nextToken();
            if (t.Kind != TokenKind.EOF)
            {
                throw new RuleSyntaxErrorException("unexpected input after end of formula", t);
            }
            return node;
        }




        /// <summary>
        /// Lowest precedence: Term {'||' Term}. Operands go into one flat OrNode, so "p || q || r"
        /// yields a single OrNode with three children, and a lone term is returned unwrapped.
        /// </summary>
        private IRuleNode Expression()
        {
            ICollection<IRuleNode> terms = new List<IRuleNode>();
            terms.Add(Term());

            while (lookahead(1) == TokenKind.OR)
            {
                nextToken(TokenKind.OR);
                terms.Add(Term());
            }

            return terms.Count == 1 ? terms.GetFirstElement() : new OrNode(terms);
        }


        /// <summary>
        /// And binds tighter than or, so "a.x() || b.y() &amp;&amp; c.z()" becomes Or(a.x(),
        /// And(b.y(), c.z())). Operands are flattened, and a single one is returned unwrapped.
        /// </summary>
        private IRuleNode Term()
        {
            ICollection<IRuleNode> condition = new List<IRuleNode>();
            condition.Add(NotCondition());

            while (lookahead(1) == TokenKind.AND)
            {
                nextToken(TokenKind.AND);
                condition.Add(NotCondition());
            }

            return condition.Count == 1 ? condition.GetFirstElement() : new AndNode(condition);
        }


        /// <summary>
        /// Takes at most one 'not' or '!' per condition, because the operand is parsed by
        /// Condition. Negating twice needs parentheses, as in "not (not a.b())".
        /// </summary>
        private IRuleNode NotCondition()
        {
            if (lookahead(1) == TokenKind.NOT)
            {
                nextToken(TokenKind.NOT);
                return new NotNode(Condition());
            }
            else
            {
                return Condition();
            }
        }


        /// <summary>
        /// Parentheses restart at Expression, which is how brackets override the and/or precedence.
        /// </summary>
        private IRuleNode Condition()
        {
            if (lookahead(1) == TokenKind.LPAREN)
            {
                // '(' <expression> ')'
                nextToken(TokenKind.LPAREN);
                IRuleNode node = Expression();
                nextToken(TokenKind.RPAREN);
                return node;
            }
            else
            {
                return Call();
            }
        }


        /// <summary>
        /// Shape is identifier '.' identifier '(' arguments ')', optionally followed by 'default
        /// true' or 'default false'. useDefault is true only for 'default true' and stays false
        /// when the clause is absent.
        /// </summary>
        private IRuleNode Call()
        {
            Token obj = nextToken(TokenKind.IDENTIFIER);
            nextToken(TokenKind.DOT);
            Token method = nextToken(TokenKind.IDENTIFIER);
            nextToken(TokenKind.LPAREN);
            List<ICallArgument> args = Arguments();
            nextToken(TokenKind.RPAREN);
            bool useDefault = false;

            if (lookahead(1) == TokenKind.DEFAULT)
            {
                nextToken(TokenKind.DEFAULT);

                // Plain nextToken is used so that end of input reports "Unexpected end of rule"
                // rather than a kind mismatch.
                Token token = nextToken();
                if (token.Kind != TokenKind.TRUE && token.Kind != TokenKind.FALSE)
                {
                    throw new RuleSyntaxErrorException("true or false expected", token);
                }

                useDefault = token.Kind == TokenKind.TRUE;
            }

            return new CallNode(obj.Value, method.Value, args, useDefault);
        }


        /// <summary>
        /// Returns null, not an empty list, when ')' follows at once, so CallNode receives null for
        /// "a.b()". Otherwise it reads comma-separated arguments.
        /// </summary>
        private List<ICallArgument> Arguments()
        {
            if (lookahead(1) == TokenKind.RPAREN)
            {
                return null;
            }

            List<ICallArgument> args = new List<ICallArgument> { Argument() };

            while (lookahead(1) == TokenKind.COMMA)
            {
                nextToken(TokenKind.COMMA);
                args.Add(Argument());
            }

            return args;
        }


        private ICallArgument Argument()
        {
            // A quoted literal becomes a string argument whose escapes the tokenizer has already
            // removed. Anything else must parse as a formula, so a bare name becomes a
            // VariableNode.
            switch (lookahead(1))
            {
                // No boolean argument.
                case TokenKind.STRING:
                    return new StringCallArgument(nextToken(TokenKind.STRING).Value);
                default:
                    return new FormulaCallArgument(Formula());
            }
        }




        /// <summary>
        /// Product {(+|-) Product}, folded to the left: "8-3-2" is Sub(Sub(8,3),2) = 3. Each node
        /// keeps its operator token.
        /// </summary>
        private IFormulaNode Formula()
        {
            IFormulaNode result = Product();

            while (true)
            {
                switch (lookahead(1))
                {
                    case TokenKind.PLUS:
                        {
                            Token op = nextToken(TokenKind.PLUS);
                            IFormulaNode value = Product();
                            result = new AdditionNode(result, value, op);
                            break;
                        }
                    case TokenKind.MINUS:
                        {
                            Token op = nextToken(TokenKind.MINUS);
                            IFormulaNode value = Product();
                            result = new SubtractionNode(result, value, op);
                            break;
                        }
                    default:
                        return result;
                }
            }
        }


        /// <summary>
        /// Same left fold for * and /, one level tighter, so "1+2*3" is Add(1, Mul(2,3)).
        /// </summary>
        private IFormulaNode Product()
        {
            IFormulaNode result = Factor();

            while (true)
            {
                switch (lookahead(1))
                {
                    case TokenKind.ASTERISK:
                        {
                            Token op = nextToken(TokenKind.ASTERISK);
                            IFormulaNode value = Factor();
                            result = new MultiplicationNode(result, value, op);
                            break;
                        }
                    case TokenKind.SLASH:
                        {
                            Token op = nextToken(TokenKind.SLASH);
                            IFormulaNode value = Factor();
                            result = new DivisionNode(result, value, op);
                            break;
                        }
                    default:
                        return result;
                }
            }
        }


        /// <summary>
        /// A unary sign wraps a Powterm, so "-2^2" is Minus(Exp(2,2)) = -4, not 4. Only one sign is
        /// taken before the Powterm.
        /// </summary>
        private IFormulaNode Factor()
        {
            switch (lookahead(1))
            {
                case TokenKind.PLUS:
                    {
                        Token op = nextToken(TokenKind.PLUS);
                        return new PlusNode(Powterm(), op);
                    }
                case TokenKind.MINUS:
                    {
                        Token op = nextToken(TokenKind.MINUS);
                        return new MinusNode(Powterm(), op);
                    }
                default:
                    return Powterm();
            }
        }


        /// <summary>
        /// Collects the base and its exponents, then folds from the right so that ^ is right
        /// associative. Exponents go through Factor, which allows "2^-1".
        /// </summary>
        private IFormulaNode Powterm()
        {
            List<IFormulaNode> args = new List<IFormulaNode>();
            args.Add(Base());

            List<Token> operators = new List<Token>();

            while (lookahead(1) == TokenKind.CIRCUMFLEX)
            {
                Token op = nextToken(TokenKind.CIRCUMFLEX);
                IFormulaNode nd = Factor();
                args.Add(nd);
                operators.Add(op);
            }

            if (args.Count == 1)
                return args[0];

            IFormulaNode result = args[args.Count - 1];

            // Example: "2^3^2" gives args [2,3,2] and operators [^,^]. result starts as 2, i=1
            // makes Exp(3,2) and i=0 makes Exp(2, Exp(3,2)) = 2^9 = 512.
            for (int i = (args.Count - 2); i >= 0; i--)
            {
                result = new ExponentiationNode(args[i], result, operators[i]);
            }

            return result;
        }


        /// <summary>
        /// Any token other than '(' or an identifier falls to the number branch, which fails with
        /// "Expected NUMBER but was ...".
        /// </summary>
        private IFormulaNode Base()
        {
            switch (lookahead(1))
            {
                case TokenKind.LPAREN:
                    return Brackets();
                case TokenKind.IDENTIFIER:
                    {
                        Token identifier = nextToken(TokenKind.IDENTIFIER);
                        // An identifier followed by '(' becomes a function only for the names
                        // FunctionCall accepts. Otherwise it is a variable, and the '(' is left
                        // for the caller.
                        if (lookahead(1) == TokenKind.LPAREN)
                        {
                            IFormulaNode functionCall = FunctionCall(identifier);
                            if (functionCall != null)
                                return functionCall;
                        }
                        return new VariableNode(identifier.Value, identifier);
                    }
                default:
                    {
                        Token number = nextToken(TokenKind.NUMBER);
                        decimal result;
                        // The tokenizer only yields digits with an optional fraction, so this can
                        // fail when the value is beyond the decimal range. The invariant culture
                        // keeps '.' as the separator whatever the current culture.
                        if (!decimal.TryParse(number.Value, NumberStyles.Number, NumberFormatInfo.InvariantInfo, out result))
                            throw new RuleSyntaxErrorException("Wrong number format", number);
                        return new NumberNode(result, number);
                    }
            }
        }


        /// <summary>
        /// Returns null for any name other than sqrt, ln or log, compared case-sensitively. For
        /// those three, the argument must be a single bracketed formula.
        /// </summary>
        private IFormulaNode FunctionCall(Token identifier)
        {
            String value = identifier.Value;

            string[] functions = { "sqrt", "ln", "log" };

            if (!functions.Contains(value))
                return null;

            return new FunctionCallNode(value, Brackets(), identifier);
        }


        /// <summary>
        /// BracketsNode keeps both parenthesis tokens alongside the inner formula.
        /// </summary>
        private IFormulaNode Brackets()
        {
            Token left = nextToken(TokenKind.LPAREN);
            IFormulaNode result = Formula();
            Token right = nextToken(TokenKind.RPAREN);

            return new BracketsNode(result, left, right);
        }




        /// <summary>
        /// For places where any token kind may follow but end of input may not.
        /// </summary>
        private Token nextToken()
        {
            Token token = tokenizer.nextToken();
            if (token.Kind == TokenKind.EOF)
            {
                throw new RuleSyntaxErrorException("Unexpected end of rule", token);
            }
            return token;
        }

        /// <summary>
        /// Reaching end of input here reports "Expected X but was EOF".
        /// </summary>
        private Token nextToken(TokenKind expected)
        {
            Token token = tokenizer.nextToken();
            if (token.Kind != expected)
            {
                throw new RuleSyntaxErrorException("Expected " + expected + " but was " + token.Kind, token);
            }
            return token;
        }

        /// <summary>
        /// Peeks without consuming. This parser only ever looks one token ahead.
        /// </summary>
        private TokenKind lookahead(int depth)
        {
            return tokenizer.lookahead(depth).Kind;
        }
    }

    /// <summary>
    /// Position and Length locate the error in the source text; for token errors they come from the
    /// token.
    /// </summary>
    internal class RuleSyntaxErrorException : TorsatraException
    {
        public RuleSyntaxErrorException(string msg) : base(msg)
        {
        }

        public RuleSyntaxErrorException(string msg, Token token) : this(msg, token.Position, token.Lenght)
        {
        }

        public RuleSyntaxErrorException(string msg, int position, int length) : base(msg)
        {
            Position = position;
            Length = length;
        }

        public int Position { get; }
        public int Length { get; }
    }

    /// <summary>
    /// Holds a string-literal call argument and reports itself as a string, not a formula.
    /// </summary>
    internal class StringCallArgument : ICallArgument
    {
        private readonly string s;

        public StringCallArgument(string s)
        {
            this.s = s;
        }


        public bool IsString()
        {
            return true;
        }

        public string GetString()
        {
            return s;
        }

        public bool IsFormula()
        {
            return false;
        }

        public IFormulaNode GetFormula()
        {
            throw new NotImplementedException("GetFormula");
        }
    }
}
