using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Veldevo.Library.Time.Simple;

/// <summary>
/// An extension method to EF Core's <see cref="PropertyBuilder"/> allowing you add in a <see cref="SimpleDateTimeValueConverter"/> value converter to a specific property.
/// </summary>
public static class PropertyBuilderExtensions
{

	/// <summary>  
	/// Configures a property to use a <see cref="SimpleDateTime"/> conversion.  
	/// </summary>  
	/// <param name="builder">The <see cref="PropertyBuilder{SimpleDateTime}"/> builder for the property.</param>  
	/// <remarks>  
	/// **Warning:** This method adds a custom value converter, which can lock your database into a  
	/// non-provider-agnostic format. You will only be able to read this data back with  
	/// this library.  
	/// </remarks>  
	/// <code>  
	/// modelBuilder.Entity(typeof(EmployeeDto), entityTypeBuilder  
	///     => entityTypeBuilder.Property(nameof(EmployeeDto.CreatedAt))  
	///     .HasSimpleDateTimeConversion());
	/// </code>
	public static void HasSimpleDateTimeConversion(this PropertyBuilder<SimpleDateTime> builder)
		=> builder.HasConversion<DateTimeOffset>(new SimpleDateTimeValueConverter());

	/// <inheritdoc cref="HasSimpleDateTimeConversion(PropertyBuilder{SimpleDateTime})"/>
	public static void HasSimpleDateTimeConversion(this PropertyBuilder<SimpleDateTime?> builder)
		=> builder.HasConversion(new SimpleDateTimeValueConverter());
}
