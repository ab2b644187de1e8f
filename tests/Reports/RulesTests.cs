/*
 * Checks the rule parser, the formula parser and the tokenizer on short inputs. Each test asserts
 * the shape of the resulting node tree, the position reported for a syntax error, or that an
 * encoded string reads back as one unchanged token.
 */
using System.Text;

using Com.Torsatra.ServiceManager.Reports.Reports.Common.Formulas;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Rules;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports
{
    public class RulesTests
    {
        [Fact]
        public void RuleParserBuildsConditionsByPrecedence()
        {
            // The C# literal passes it\'s, which is an escaped quote inside a single-quoted
            // string. The top-level || gives an OrNode whose second term is the whole
            // parenthesised && group, because && binds tighter than || inside the parentheses.
            var rule = (OrNode)RuleParser.parse("player.isVip() || (player.hasTag('it\\'s', 1 + 2) && !player.isNew() default true)");

            var vip = (CallNode)rule.Terms[0];
            Assert.Equal(("player", "isVip"), (vip.Object, vip.Method));
            // Empty parentheses leave Arguments null rather than an empty list, and a call with no
            // default clause keeps UseDefault false.
            Assert.Null(vip.Arguments);
            Assert.False(vip.UseDefault);

            var and = (AndNode)rule.Terms[1];
            var tag = (CallNode)and.Conditions[0];
            // The token value holds the text with its escape removed, and the second argument
            // stays a formula tree rather than a number.
            Assert.Equal("it's", tag.Arguments[0].GetString());
            Assert.IsType<AdditionNode>(tag.Arguments[1].GetFormula());
            // The default clause attaches to the call just before it, inside the NotNode, and not
            // to the && group.
            Assert.True(((CallNode)((NotNode)and.Conditions[1]).Condition).UseDefault);
        }

        [Fact]
        public void FormulaParserKeepsAssociativityAndPrecedence()
        {
            // 10 - 3 - 2 = (10 - 3) - 2
            var difference = (SubtractionNode)RuleParser.parseFormula("10 - 3 - 2");
            // Left associativity makes the left child itself a subtraction, (10 - 3), with 10 as
            // its left operand.
            Assert.Equal(10m, ((NumberNode)((SubtractionNode)difference.Left).Left).Value);
            Assert.Equal(2m, ((NumberNode)difference.Right).Value);

            // 2 ^ 3 ^ 2 = 2 ^ (3 ^ 2), and -2 ^ 2 = -(2 ^ 2)
            var power = (ExponentiationNode)RuleParser.parseFormula("2^3^2");
            Assert.Equal(2m, ((NumberNode)power.Left).Value);
            Assert.IsType<ExponentiationNode>(power.Right);
            // Unary minus wraps the whole power, so its operand is the ExponentiationNode.
            Assert.IsType<ExponentiationNode>(((MinusNode)RuleParser.parseFormula("-2^2")).Operand);

            var sum = (AdditionNode)RuleParser.parseFormula("sqrt(x) + 1.5 * y");
            Assert.Equal("sqrt", ((FunctionCallNode)sum.Left).Function);
            // Multiplication binds tighter than addition, and 1.5 is read as the decimal 1.5m.
            Assert.Equal(1.5m, ((NumberNode)((MultiplicationNode)sum.Right).Left).Value);
        }

        /// <summary>
        /// Each position is a zero-based character index. In "a.b() x" the stray x sits at 6, and
        /// "!!a.b()" fails at the second ! (1). The unterminated string and the call cut short at
        /// "a.b(" both report the end of the input (6 and 4). "a.b(foo(1))" reports the ( after foo
        /// (7).
        /// </summary>
        [Theory]
        [InlineData("a.b() x", 6)]                // input left after the rule
        [InlineData("a.b() default maybe", 14)]   // default needs true or false
        [InlineData("!!a.b()", 1)]                // not applies to a condition, not to itself
        [InlineData("a.b() & c.d()", 6)]          // a single & is no operator
        [InlineData("a.b('x", 6)]                 // unterminated string
        [InlineData("a.b(", 4)]                   // the rule ends inside the call
        [InlineData("a.b(foo(1))", 7)]            // foo is no known function
        public void RuleParserReportsWhereTheSyntaxFails(string rule, int position)
        {
            // Only a RuleSyntaxErrorException passes; any other exception type fails the test.
            var error = Assert.Throws<RuleSyntaxErrorException>(() => RuleParser.parse(rule));
            Assert.Equal(position, error.Position);
        }

        [Fact]
        public void EncodedStringsTokenizeBackUnchanged()
        {
            var sb = new StringBuilder();
            // The value mixes both quote kinds and a backslash, and is written as a literal
            // delimited by the double quote.
            Tokenizer.encodeString(sb, "a'b\"c\\d", '"');
            var tokenizer = new Tokenizer(sb.ToString());

            var token = tokenizer.nextToken();
            Assert.Equal(TokenKind.STRING, token.Kind);
            Assert.Equal("a'b\"c\\d", token.Value);
            // Nothing follows the literal, so the next token is EOF.
            Assert.Equal(TokenKind.EOF, tokenizer.nextToken().Kind);
        }
    }
}
