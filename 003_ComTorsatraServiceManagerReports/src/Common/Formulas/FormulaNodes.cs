using Com.Torsatra.ServiceManager.Reports.Reports.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Formulas
{
    /// <summary>
    /// A node of a parsed arithmetic formula; Token is the operator, name or literal it was parsed
    /// from, for pointing at it in errors.
    /// </summary>
    internal interface IFormulaNode
    {
        Token Token { get; }
    }

    /// <summary>
    /// A node with a left and a right operand.
    /// </summary>
    internal abstract class BinaryNode : IFormulaNode
    {
        protected BinaryNode(IFormulaNode left, IFormulaNode right, Token token)
        {
            Left = left;
            Right = right;
            Token = token;
        }

        public IFormulaNode Left { get; }

        public IFormulaNode Right { get; }

        public Token Token { get; }
    }

    /// <summary>
    /// A node with one operand.
    /// </summary>
    internal abstract class UnaryNode : IFormulaNode
    {
        protected UnaryNode(IFormulaNode operand, Token token)
        {
            Operand = operand;
            Token = token;
        }

        public IFormulaNode Operand { get; }

        public Token Token { get; }
    }

    internal class AdditionNode : BinaryNode
    {
        public AdditionNode(IFormulaNode left, IFormulaNode right, Token token) : base(left, right, token)
        {
        }
    }

    internal class SubtractionNode : BinaryNode
    {
        public SubtractionNode(IFormulaNode left, IFormulaNode right, Token token) : base(left, right, token)
        {
        }
    }

    internal class MultiplicationNode : BinaryNode
    {
        public MultiplicationNode(IFormulaNode left, IFormulaNode right, Token token) : base(left, right, token)
        {
        }
    }

    internal class DivisionNode : BinaryNode
    {
        public DivisionNode(IFormulaNode left, IFormulaNode right, Token token) : base(left, right, token)
        {
        }
    }

    /// <summary>
    /// The left operand raised to the power of the right one.
    /// </summary>
    internal class ExponentiationNode : BinaryNode
    {
        public ExponentiationNode(IFormulaNode left, IFormulaNode right, Token token) : base(left, right, token)
        {
        }
    }

    /// <summary>
    /// A unary plus.
    /// </summary>
    internal class PlusNode : UnaryNode
    {
        public PlusNode(IFormulaNode operand, Token token) : base(operand, token)
        {
        }
    }

    /// <summary>
    /// A unary minus.
    /// </summary>
    internal class MinusNode : UnaryNode
    {
        public MinusNode(IFormulaNode operand, Token token) : base(operand, token)
        {
        }
    }

    /// <summary>
    /// A formula in brackets; Token is the opening bracket.
    /// </summary>
    internal class BracketsNode : UnaryNode
    {
        public BracketsNode(IFormulaNode operand, Token left, Token right) : base(operand, left)
        {
            Right = right;
        }

        public Token Right { get; }
    }

    /// <summary>
    /// A call of a known function (sqrt, ln, log) on a formula in brackets.
    /// </summary>
    internal class FunctionCallNode : UnaryNode
    {
        public FunctionCallNode(string function, IFormulaNode argument, Token token) : base(argument, token)
        {
            Function = function;
        }

        public string Function { get; }
    }

    /// <summary>
    /// A variable by its name.
    /// </summary>
    internal class VariableNode : IFormulaNode
    {
        public VariableNode(string name, Token token)
        {
            Name = name;
            Token = token;
        }

        public string Name { get; }

        public Token Token { get; }
    }

    /// <summary>
    /// A number literal.
    /// </summary>
    internal class NumberNode : IFormulaNode
    {
        public NumberNode(decimal value, Token token)
        {
            Value = value;
            Token = token;
        }

        public decimal Value { get; }

        public Token Token { get; }
    }
}
