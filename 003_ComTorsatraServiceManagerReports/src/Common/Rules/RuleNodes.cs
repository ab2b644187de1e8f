using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Formulas;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Rules
{
    /// <summary>
    /// A node of a parsed rule condition.
    /// </summary>
    internal interface IRuleNode
    {
    }

    /// <summary>
    /// True when any of its terms is.
    /// </summary>
    internal class OrNode : IRuleNode
    {
        public OrNode(IEnumerable<IRuleNode> terms)
        {
            Terms = terms.ToList();
        }

        public IReadOnlyList<IRuleNode> Terms { get; }
    }

    /// <summary>
    /// True when all of its conditions are.
    /// </summary>
    internal class AndNode : IRuleNode
    {
        public AndNode(IEnumerable<IRuleNode> conditions)
        {
            Conditions = conditions.ToList();
        }

        public IReadOnlyList<IRuleNode> Conditions { get; }
    }

    /// <summary>
    /// True when its condition is not.
    /// </summary>
    internal class NotNode : IRuleNode
    {
        public NotNode(IRuleNode condition)
        {
            Condition = condition;
        }

        public IRuleNode Condition { get; }
    }

    /// <summary>
    /// A call "object.method(args)"; UseDefault is the value the rule takes where the call cannot
    /// be made ("default true"). Arguments is null for an empty argument list.
    /// </summary>
    internal class CallNode : IRuleNode
    {
        public CallNode(string obj, string method, List<ICallArgument> arguments, bool useDefault)
        {
            Object = obj;
            Method = method;
            Arguments = arguments;
            UseDefault = useDefault;
        }

        public string Object { get; }

        public string Method { get; }

        public IReadOnlyList<ICallArgument> Arguments { get; }

        public bool UseDefault { get; }
    }

    /// <summary>
    /// An argument of a call: a string literal or a formula.
    /// </summary>
    internal interface ICallArgument
    {
        bool IsString();

        string GetString();

        bool IsFormula();

        IFormulaNode GetFormula();
    }

    /// <summary>
    /// A formula argument of a call.
    /// </summary>
    internal class FormulaCallArgument : ICallArgument
    {
        private readonly IFormulaNode formula;

        public FormulaCallArgument(IFormulaNode formula)
        {
            this.formula = formula;
        }

        public bool IsString()
        {
            return false;
        }

        public string GetString()
        {
            throw new System.NotImplementedException("GetString");
        }

        public bool IsFormula()
        {
            return true;
        }

        public IFormulaNode GetFormula()
        {
            return formula;
        }
    }
}
