/*
 * Writes each NAME=TEXT argument as a typed data point into an in-memory DataTable, reads all rows
 * back through GenericValueColumnReaderWriter and prints one line per argument, in argument order.
 * The columns come from SelectStatementColumnList, so GetWritableValue and ReadValues share one
 * column layout. An argument that fails gets an error line and no row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Siemens.ProcessHistorian.Common.Data;
using Siemens.ProcessHistorian.Common.Data.Enumerations;
using Siemens.ProcessHistorian.Common.Data.GenericValues;
using Siemens.ProcessHistorian.Common.Data.Interfaces;
using Siemens.ProcessHistorian.Common.Interfaces.Enums;

namespace Example
{
    /// <summary>
    /// Writes NAME=TEXT arguments as typed data points to a table and prints what is read back.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var lines = new string[args.Length];
            // Table row i was made by argument rowArguments[i]. With A valid, B unknown and C
            // valid, it holds [0, 2], so reader row 1 fills lines[2].
            var rowArguments = new List<int>();
            var table = new DataTable();
            foreach (var column in GenericValueColumnReaderWriter.SelectStatementColumnList.Split(','))
            {
                // Index3 is read back as a byte (a tinyint column); the others keep what the writer gives.
                var name = column.Trim('[', ']');
                table.Columns.Add(name, name == "Index3" ? typeof(byte) : typeof(object));
            }

            for (var i = 0; i < args.Length; i++)
            {
                // Splitting into at most two parts means X=a=b gives name X and text a=b.
                var parts = args[i].Split('=', 2);
                if (parts.Length != 2 || !CHROMDataTypeMapping.ChromTypeAnyTypeMappingAsString.TryGetValue(parts[0], out var typeName))
                {
                    lines[i] = $"{parts[0]}: error: unknown type name, use NAME=TEXT with NAME one of {string.Join(" ", CHROMDataTypeMapping.ChromTypeAnyTypeMappingAsString.Keys)}";
                    continue;
                }

                var point = CommonDataFactory.CreateDataPoint().ToGenericValue();
                try
                {
                    point.Value = AnyTypeFactory.CreateAnyTypeBy(parts[1], typeName);
                }
                catch (Exception e)
                {
                    lines[i] = $"{parts[0]}: error: cannot read '{parts[1]}' as {typeName}: {e.Message}";
                    continue;
                }

                // A null from GetWritableValue becomes DBNull.Value, the DataTable form of a
                // database null.
                table.Rows.Add(Enumerable.Range(0, GenericValueColumnReaderWriter.NumberOfColumns)
                    .Select(column => GenericValueColumnReaderWriter.GetWritableValue(point, column) ?? DBNull.Value).ToArray());
                rowArguments.Add(i);
            }

            using (var reader = table.CreateDataReader())
            {
                for (var row = 0; reader.Read(); row++)
                {
                    var read = new GenericValue(GenericValueKind.DataPoint);
                    GenericValueColumnReaderWriter.ReadValues(reader, read);
                    lines[rowArguments[row]] = $"{args[rowArguments[row]].Split('=')[0]}: {read.DataType} {Show(read.Value)}";
                }
            }

            Console.WriteLine(string.Join(Environment.NewLine, lines));
        }

        private static string Show(IAnyType value)
        {
            var content = value.GetValueAsObject();
            if (content is byte[] bytes)
            {
                // Symbol bytes print as UTF-8 text and other arrays as uppercase hex, so {1, 171}
                // gives 0x01AB.
                return value.ValueType == DataType.Symbol ? bytes.Utf8ByteArrayToString() : "0x" + Convert.ToHexString(bytes);
            }

            // Invariant culture prints 1.5 as 1.5 on every machine, and null content gives an
            // empty string.
            return Convert.ToString(content, CultureInfo.InvariantCulture);
        }
    }
}
