/*
 * Checks TypeValue's conversions: TypeValuesToObjectArray turns each (type, value) pair into an
 * object of the declared type from strings, numbers, JSON objects or JSON text, and
 * PopulateParameters pads a method's argument list.
 */
using Newtonsoft.Json.Linq;
using Retail.Util;
using System;
using Xunit;

public class TypeValueTests
{
    public class Payment
    {
        public string Card { get; set; }
        public decimal Amount { get; set; }
    }

    /// <summary>
    /// This is the subclass named by the $type properties in the last two inputs.
    /// </summary>
    public class Refund : Payment { }

    public static class Till
    {
        /// <summary>
        /// The body is empty because the test reads only its three parameters, through reflection.
        /// </summary>
        public static void Pay(int count, string card, decimal amount) { }
    }

    [Fact]
    public void TypedValuesBecomeArguments()
    {
        object[] values = TypeValue.TypeValuesToObjectArray(new[]
        {
            new TypeValue(typeof(int), "42"),
            new TypeValue(typeof(DayOfWeek), 5L),
            new TypeValue(typeof(Payment), JObject.Parse("{ Card: '4111', Amount: 12.5 }")),
            new TypeValue(null, "ignored"),
            new TypeValue(typeof(string), null),
            new TypeValue(typeof(Payment), JObject.Parse("{ $type: 'TypeValueTests+Refund, Retail.Util.Tests', Amount: 1 }")),
            new TypeValue(typeof(Payment), "{ $type: 'TypeValueTests+Refund, Retail.Util.Tests', Amount: 2 }")
        });
        Assert.Equal(42, values[0]);
        Assert.Equal(DayOfWeek.Friday, values[1]);
        Assert.Equal(12.5m, ((Payment)values[2]).Amount);
        Assert.Null(values[3]);
        Assert.Null(values[4]);
        // IsType checks the exact type, so the $type naming Refund must not change the result from
        // the declared Payment.
        Assert.IsType<Payment>(values[5]);
        Assert.Equal(2m, Assert.IsType<Payment>(values[6]).Amount);

        object[] args = TypeValue.PopulateParameters(typeof(Till).GetMethod("Pay"), new object[] { 1 });
        // One value is supplied for three parameters, so the last two are filled with
        // Type.Missing.
        Assert.Equal(new object[] { 1, Type.Missing, Type.Missing }, args);
    }
}
