/*
 * Copies one worksheet of an Excel file into a CSV file through the ODBC Excel driver: first a
 * line of column names, then one line per row, with each field quoted by CsvEscaper only when
 * needed.
 */
using System;
using System.Text;
using System.IO;
using System.Data.OleDb;
using System.Data.Odbc;

namespace Axls2csv
{
   class ExcelToCsvConverter
   {
      [STAThread]
      static void Main(string[] args)
      {
         // The program needs the input path, the sheet name and the output path, and otherwise
         // prints usage and exits with code 1.
         if (args.Length < 3)
         {
            Console.Error.WriteLine("Axls2csv <input.xls> <Sheet1$> <output.csv>");
            Environment.Exit(1);
         }

         using (OdbcConnection odbcConn = new OdbcConnection(
            "Driver={Microsoft Excel Driver (*.xls)};" +
            "ReadOnly=1;" +
            "DBQ=" + args[0] + ";"))
         {
            odbcConn.Open();

            OdbcCommand odbcCmd = new OdbcCommand(
               "SELECT * FROM [" + args[1].Replace("]", "]]") + "]", odbcConn);

            OdbcDataReader odbcRdr = odbcCmd.ExecuteReader();

            // Passing false overwrites any existing output file.
            using (StreamWriter writer = new StreamWriter(args[2], false, Encoding.Default))
            {
               for (int i = 0, n = odbcRdr.FieldCount; i < n; i++)
               {
                  // Commas go only between fields, so lines have no trailing comma.
                  if (i != 0) writer.Write(",");
                  writer.Write(CsvEscaper.Escape(odbcRdr.GetName(i)));
               }
               writer.WriteLine();

               while(odbcRdr.Read())
               {
                  for (int i = 0, n = odbcRdr.FieldCount; i < n; i++)
                  {
                     if (i != 0) writer.Write(",");
                     writer.Write(CsvEscaper.Escape(odbcRdr[i]));
                  }
                  writer.WriteLine();
               }
            }

            odbcConn.Close();

            Console.WriteLine("Ok");
         }
      }

      class CsvEscaper
      {
         private static char[] Marks
         {
            get { return "\r\n,\"".ToCharArray(); }
         }

         public static string Escape(object o)
         {
            // Null and DBNull both become an empty field.
            return Escape(o == null || o is DBNull ? "" : o.ToString());
         }

         public static string Escape(string s)
         {
            if (s.IndexOfAny(Marks) < 0) return s;

            // For example, a"b becomes "a""b": inner quotes are doubled and the whole field is
            // wrapped in quotes.
            return '"' + s.Replace("\"", "\"\"") + '"';
         }
      }
   }
}
