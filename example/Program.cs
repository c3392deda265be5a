/*
 * With two arguments, POSTs the second as text to the first URI; with one, GETs it; prints the
 * reply or usage.
 */
using DataServiceUtils.Client.Request;

if (args.Length > 1)
{
    bool ok = PostHelper.TryPostContentByHttp(args[0], new StringContent(args[1]), out string reply);
    Console.WriteLine((ok ? "POST succeeded: " : "POST failed: ") + reply);
}
else if (args.Length == 1)
    Console.WriteLine(GetHelper.TryGetStringByHttp(args[0]) ?? "No answer from " + args[0]);
else
    Console.WriteLine("Usage: URI [TEXT]");
