using System;
using System.IO;

using MivaDex.StarDocumentMarkup;

// <input file>                                      lists the output types for the input
// <input file> <output media type> <output file>    converts the input
// ... <JSON file>                                    fills the markup input with the JSON first
if (args.Length == 1)
{
    foreach (string type in Document.GetOutputTypesFromFileName(args[0]))
    {
        Console.WriteLine(type);
    }
}
else if (args.Length == 3 || args.Length == 4)
{
    using (FileStream output = File.Create(args[2]))
    {
        if (args.Length == 3)
        {
            Document.ConvertFile(args[0], output, args[1], new ConversionOptions());
        }
        else
        {
            Document.ConvertFileWithApplyTemplate(args[0], args[3], output, args[1], new ConversionOptions());
        }
    }
}
else
{
    Console.Error.WriteLine("usage: <input file> [<output media type> <output file> [<JSON file>]]");
    return 1;
}
return 0;
