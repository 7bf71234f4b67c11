/*
 * Tests two separate date-time structs under one generic routine, and their storage through Entity
 * Framework Core. CheckRules switches the current culture to Danish, then checks adding,
 * comparing, ordering, formatting, parsing and JSON for whichever struct it is given, and restores
 * the culture afterwards. A second test saves a Row holding plain and nullable values of both
 * structs to in-memory SQLite and reads it back.
 */
using System.Globalization;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Veldevo.Library.Time;
using Veldevo.Library.Time.Simple;
using LibraryTime = Veldevo.Library.Time.SimpleDateTime;
using SimpleTime = Veldevo.Library.Time.Simple.SimpleDateTime;

namespace Veldevo.Library.Tests;

public class SimpleDateTimeTests
{
    /// <summary>
    /// TryParse methods have an out parameter, which no Func type can hold, so this delegate lets
    /// each struct's TryParse be passed in as a method group.
    /// </summary>
    private delegate bool TryParse<T>(string text, out T result);

    [Fact]
    public void BothStructsCompareAddFormatParseAndSerialize()
    {
        CheckRules<LibraryTime>((y, mo, d, h, mi, s) => new(y, mo, d, h, mi, s), LibraryTime.TryParse);
        CheckRules<SimpleTime>((y, mo, d, h, mi, s) => new(y, mo, d, h, mi, s), SimpleTime.TryParse);
    }

    private static void CheckRules<T>(Func<int, int, int, int, int, int, T> create, TryParse<T> tryParse) where T : struct
    {
        var culture = CultureInfo.CurrentCulture;
        // Danish writes times as 09.00.00: the text must stay ISO 8601 all the same.
        CultureInfo.CurrentCulture = new CultureInfo("da-DK");
        try
        {
            var last = create(2024, 1, 31, 23, 59, 59);
            // Going through dynamic lets the generic code call AddSeconds, AddDays, AddMonths and
            // the comparison operators, which the struct constraint alone does not expose.
            dynamic value = last;
            T next = value.AddSeconds(1);

            Assert.Equal(create(2024, 2, 1, 0, 0, 0), next);
            Assert.Equal(create(2024, 2, 1, 23, 59, 59), (T)value.AddDays(1));
            // January 31 plus one month gives February 29, the last day of February in the leap
            // year 2024.
            Assert.Equal(create(2024, 2, 29, 23, 59, 59), (T)value.AddMonths(1));
            Assert.True(value < next && next > value && value != next && value == create(2024, 1, 31, 23, 59, 59));
            // Order needs the type to be comparable, so this checks that ordering agrees with the
            // operators above.
            Assert.Equal([last, next], new[] { next, last }.Order());

            Assert.Equal("2024-01-31T23:59:59Z", last.ToString());
            Assert.True(tryParse("2024-01-31T23:59:59Z", out var parsed));
            Assert.Equal(last, parsed);
            Assert.False(tryParse("31st of January", out _));
            // 01:59:59 at +02:00 is 23:59:59 UTC on the previous day, so a value parsed with an
            // offset must equal the value in Z form.
            Assert.True(tryParse("2024-02-01T01:59:59+02:00", out var shifted));
            Assert.Equal(last, shifted);

            var json = JsonSerializer.Serialize(last);
            Assert.Equal("\"2024-01-31T23:59:59Z\"", json);
            Assert.Equal(last, JsonSerializer.Deserialize<T>(json));
            Assert.Equal(last, JsonSerializer.Deserialize<T>("\"2024-02-01T01:59:59+02:00\""));
        }
        finally
        {
            // The culture is set for the whole thread, so it is restored even when an assertion
            // fails, or later tests would run under Danish formatting.
            CultureInfo.CurrentCulture = culture;
        }
    }

    public class Row
    {
        public int Id { get; set; }
        public LibraryTime Library { get; set; }
        public LibraryTime? LibraryOrNull { get; set; }
        public SimpleTime Simple { get; set; }
        public SimpleTime? SimpleOrNull { get; set; }
    }

    private class RowContext(DbContextOptions options) : DbContext(options)
    {
        public DbSet<Row> Rows => Set<Row>();

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            var row = modelBuilder.Entity<Row>();
            row.Property(r => r.Library).HasSimpleDateTimeConversion();
            row.Property(r => r.LibraryOrNull).HasSimpleDateTimeConversion();
            row.Property(r => r.Simple).HasSimpleDateTimeConversion();
            row.Property(r => r.SimpleOrNull).HasSimpleDateTimeConversion();
        }
    }

    [Fact]
    public void HasSimpleDateTimeConversionStoresAndReadsBack()
    {
        var options = new DbContextOptionsBuilder().UseSqlite("Data Source=:memory:").Options;
        using var context = new RowContext(options);
        // An in-memory SQLite database lasts only as long as its connection, so the connection is
        // opened by hand and kept open for EnsureCreated, the save and the reads.
        context.Database.OpenConnection();
        context.Database.EnsureCreated();
        context.Rows.Add(new Row
        {
            Library = new(2024, 1, 31, 23, 59, 59),
            LibraryOrNull = new(2024, 2, 1),
            Simple = new(2025, 3, 4, 5, 6, 7),
            SimpleOrNull = null,
        });
        context.SaveChanges();
        // Clearing the tracker makes the following query build new entities from the stored
        // columns instead of returning the instances added above.
        context.ChangeTracker.Clear();

        var stored = context.Rows.Single();
        Assert.Equal(new LibraryTime(2024, 1, 31, 23, 59, 59), stored.Library);
        Assert.Equal(new LibraryTime(2024, 2, 1), stored.LibraryOrNull);
        Assert.Equal(new SimpleTime(2025, 3, 4, 5, 6, 7), stored.Simple);
        Assert.Null(stored.SimpleOrNull);
        // This comparison runs as a query against the database, so it shows the conversion also
        // works when a value is used in a filter.
        Assert.Single(context.Rows.Where(r => r.Simple == new SimpleTime(2025, 3, 4, 5, 6, 7)));
    }
}
