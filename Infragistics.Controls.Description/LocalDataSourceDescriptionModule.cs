/*
 * Registers the LocalDataSource description and four filter expression descriptions (literal,
 * property reference, operation and function) by passing the same context to each metadata class's
 * Register method in turn, so one call sets all five types up on that context.
 */
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
    /// <summary>
    /// LocalDataSource description module.
    /// </summary>
    [DontObfuscate]
    public class LocalDataSourceDescriptionModule
    {
        /// <summary>
        /// Initializes all LocalDataSource description constructors and metadata.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            LocalDataSourceDescriptionMetadata.Register(context);
            LiteralFilterExpressionDescriptionMetadata.Register(context);
            PropertyReferenceFilterExpressionDescriptionMetadata.Register(context);
            OperationFilterExpressionDescriptionMetadata.Register(context);
            FunctionFilterExpressionDescriptionMetadata.Register(context);
        }
    }
}
