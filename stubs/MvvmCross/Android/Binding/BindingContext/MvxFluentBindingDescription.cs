// Stand-in for MvvmCross's fluent binding description: For names the target property, To the source path (MvvmCross is not served here).
using System.Linq.Expressions;

namespace MvvmCross.Binding.BindingContext
{
    public class MvxFluentBindingDescription<TTarget, TSource>
        where TTarget : class
    {
        private string _targetName;
        private string _sourcePath = string.Empty;

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetPropertyPath)
        {
            _targetName = PathOf(targetPropertyPath.Body);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourcePropertyPath)
        {
            _sourcePath = PathOf(sourcePropertyPath.Body);
            return this;
        }

        internal MvxBindingDescription ToDescription()
        {
            // Without For this throws; MvvmCross instead binds the view's default target property.
            return new MvxBindingDescription(_targetName ?? throw new InvalidOperationException("A fluent binding needs For(...)."), _sourcePath);
        }

        private static string PathOf(Expression expression)
        {
            if (expression is UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked } convert)
            {
                expression = convert.Operand;
            }

            var names = new List<string>();
            while (expression is MemberExpression member)
            {
                names.Insert(0, member.Member.Name);
                expression = member.Expression;
            }

            if (expression is not ParameterExpression)
            {
                // Indexers and method calls are rejected here, while MvvmCross also accepts
                // indexed source paths.
                throw new ArgumentException($"Only property paths can be bound, not {expression}.");
            }

            return string.Join(".", names);
        }
    }
}
