// Stand-in for the ERP's backend API (not the real server): the route table (controller, action, verb, reply shape, success word).
namespace ApiServer;

public record Rota(string Controller, string Action, string Verb, string Sekil, string DurumUye)
{
    public string Yol => string.IsNullOrEmpty(Action) ? Controller : Controller + "/" + Action;
}

/// <summary>
/// routes.tsv lists the routes the client calls: the shape its caller reads from ICERIK (list,
/// object, bool, number, string; "-" when unknown) and the NUMARATOR member it compares DURUM with.
/// A path not in the table is split at the longest known controller.
/// </summary>
public class RouteTable
{
    private readonly List<Rota> rotalar = new();
    private readonly HashSet<string> controllerlar = new(StringComparer.OrdinalIgnoreCase);
    private readonly HashSet<string> yollar = new(StringComparer.OrdinalIgnoreCase);

    public RouteTable(string dosya)
    {
        if (!File.Exists(dosya))
            return;
        foreach (var satir in File.ReadAllLines(dosya))
        {
            if (string.IsNullOrWhiteSpace(satir) || satir.StartsWith('#'))
                continue;
            var p = satir.Split('\t');
            if (p.Length < 4)
                continue;
            var r = new Rota(p[0], p[1], p[2].ToUpperInvariant(), p[3], p.Length > 4 ? p[4] : "");
            rotalar.Add(r);
            controllerlar.Add(r.Controller);
            yollar.Add(r.Yol);
        }
    }

    public bool YolVar(string yol) => yollar.Contains(yol);

    /// <summary>The actions of a controller that take inserts (POST), e.g. ambar: depotransferfisi.</summary>
    public List<string> EklenenEylemler(string controller) => rotalar
        .Where(r => r.Verb == "POST" && r.Action != "" && !r.Action.Contains('/') && string.Equals(r.Controller, controller, StringComparison.OrdinalIgnoreCase))
        .Select(r => r.Action).Distinct(StringComparer.OrdinalIgnoreCase).ToList();

    /// <summary>The verbs the route table knows for a path.</summary>
    public HashSet<string> Verbler(string yol) => rotalar.Where(r => string.Equals(r.Yol, yol, StringComparison.OrdinalIgnoreCase)).Select(r => r.Verb).ToHashSet();

    /// <summary>The controller has routes on its root (its own records).</summary>
    public bool KokVar(string controller) => rotalar.Any(r => r.Action == "" && string.Equals(r.Controller, controller, StringComparison.OrdinalIgnoreCase));

    public Rota Bul(string yol, string verb)
    {
        yol = yol.Trim('/');
        var r = rotalar.FirstOrDefault(x => x.Verb == verb && string.Equals(x.Yol, yol, StringComparison.OrdinalIgnoreCase))
             ?? rotalar.FirstOrDefault(x => string.Equals(x.Yol, yol, StringComparison.OrdinalIgnoreCase));
        if (r != null)
            return r with { Verb = verb };

        var parcalar = yol.Split('/', StringSplitOptions.RemoveEmptyEntries);
        for (int i = parcalar.Length; i >= 1; i--)
        {
            var c = string.Join('/', parcalar.Take(i));
            if (controllerlar.Contains(c))
                return new Rota(c, string.Join('/', parcalar.Skip(i)), verb, "-", "");
        }
        if (parcalar.Length == 0)
            return new Rota("", "", verb, "-", "");
        return new Rota(parcalar[0], string.Join('/', parcalar.Skip(1)), verb, "-", "");
    }
}
