using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Static helpers for markup text, camera clamping, vectors, floats, UI rects, coroutines,
/// LeanTween ids and component lookup.
/// </summary>
public static class ExtensionMethods
{
    #region TextFormatter Extensions 
    private const string XML_LINE_BREAK = "[break]";
    private const string XML_OPEN_BOLD = "[b]";
    private const string XML_CLOSE_BOLD = "[/b]";
    private const string XML_OPEN_ITALIC = "[i]";
    private const string XML_CLOSE_ITALIC = "[/i]";
    private const string XML_OPEN_HEADER = "[header]";
    private const string XML_CLOSE_HEADER = "[/header]";
    private const string XML_OPEN_TITLE = "[title]";
    private const string XML_CLOSE_TITLE = "[/title]";

    /// <summary>
    /// A "[break]" becomes a blank line, made of two CRLF pairs rather than one.
    /// </summary>
    private const string RICH_LINE_BREAK = "\r\n\r\n";
    private const string RICH_OPEN_BOLD = "<b>";
    private const string RICH_CLOSE_BOLD = "</b>";
    private const string RICH_OPEN_ITALIC = "<i>";
    private const string RICH_CLOSE_ITALIC = "</i>";
    /// <summary>
    /// Header and title share the "&lt;size=" prefix. The caller's number and the closing "&gt;"
    /// are added where the replacement happens.
    /// </summary>
    private const string RICH_OPEN_HEADER = "<size=";
    private const string RICH_CLOSE_HEADER = "</size>";
    private const string RICH_OPEN_TITLE = "<size=";
    private const string RICH_CLOSE_TITLE = "</size>";

    /// <summary>
    /// Extension para parsear a rich text.
    /// </summary>
    /// <param name="s"></param>
    /// <returns>Rich text with XML format</returns>
    public static string Format(this string s)
    {
        // Only break, bold and italic tokens are translated here. Every occurrence is replaced,
        // and header or title tokens are left in the text as written.
        StringBuilder builder = new StringBuilder(s);

        builder.Replace(XML_LINE_BREAK, RICH_LINE_BREAK);
        builder.Replace(XML_OPEN_BOLD, RICH_OPEN_BOLD);
        builder.Replace(XML_CLOSE_BOLD, RICH_CLOSE_BOLD);
        builder.Replace(XML_OPEN_ITALIC, RICH_OPEN_ITALIC);
        builder.Replace(XML_CLOSE_ITALIC, RICH_CLOSE_ITALIC);

        return builder.ToString();
    }

    /// <summary>
    /// Extension para parsear a rich text con un formato XML especificado.
    /// </summary>
    /// <param name="s"></param>
    /// <param name="header"> rango 0-255 Mas conociendo se deja en 14. </param>
    /// <returns></returns>
    public static string Format(this string s, int header)
    {
        StringBuilder builder = new StringBuilder(s);

        builder.Replace(XML_LINE_BREAK, RICH_LINE_BREAK);
        builder.Replace(XML_OPEN_BOLD, RICH_OPEN_BOLD);
        builder.Replace(XML_CLOSE_BOLD, RICH_CLOSE_BOLD);
        builder.Replace(XML_OPEN_ITALIC, RICH_OPEN_ITALIC);
        builder.Replace(XML_CLOSE_ITALIC, RICH_CLOSE_ITALIC);
        // The bold opens outside the size and closes after it, so the tags nest. Example: with
        // header 14, "[header]Hi[/header]" becomes "<b><size=14>Hi</size></b>".
        builder.Replace(XML_OPEN_HEADER, $"{RICH_OPEN_BOLD}{RICH_OPEN_HEADER}{header}>");
        builder.Replace(XML_CLOSE_HEADER, $"{RICH_CLOSE_HEADER}{RICH_CLOSE_BOLD}");

        return builder.ToString();
    }

    /// <summary>
    /// Extension para parsear a rich text con un formato XML especificado.
    /// </summary>
    /// <param name="s"></param>
    /// <param name="header"> Header Value = rango 0-255 </param>
    /// <param name="title"> Title Value = rango 0-255 </param>
    /// <returns></returns>
    public static string Format(this string s, int header, int title)
    {
        StringBuilder builder = new StringBuilder(s);

        builder.Replace(XML_LINE_BREAK, RICH_LINE_BREAK);
        builder.Replace(XML_OPEN_BOLD, RICH_OPEN_BOLD);
        builder.Replace(XML_CLOSE_BOLD, RICH_CLOSE_BOLD);
        builder.Replace(XML_OPEN_ITALIC, RICH_OPEN_ITALIC);
        builder.Replace(XML_CLOSE_ITALIC, RICH_CLOSE_ITALIC);
        builder.Replace(XML_OPEN_HEADER, $"{RICH_OPEN_BOLD}{RICH_OPEN_HEADER}{header}>");
        builder.Replace(XML_CLOSE_HEADER, $"{RICH_CLOSE_HEADER}{RICH_CLOSE_BOLD}");
        // A title gets a size but no bold. Example: with title 20, "[title]X[/title]" becomes
        // "<size=20>X</size>".
        builder.Replace(XML_OPEN_TITLE, $"{RICH_OPEN_TITLE}{title}>");
        builder.Replace(XML_CLOSE_TITLE, RICH_CLOSE_TITLE);

        return builder.ToString();
    }

    #endregion

    #region Camera Extensions

    /// <summary>
    /// Extension para mantener a la camara limitada a un bounds
    /// </summary>
    /// <param name="position"></param>
    /// <returns> El vector dado con las limitaciones recomendadas </returns>
    public static Vector3 ClampOnCameraBounds(this Vector3 position)
    {
        // The clamp happens in viewport space, where (0,0) is the bottom-left and (1,1) the
        // top-right. It keeps a 5% side margin and a 10% top and bottom margin. The z depth is
        // untouched, so the point returns at the same distance from the camera.
        Vector3 viewportPosition = Camera.main.WorldToViewportPoint(position);
        viewportPosition.x = Mathf.Clamp(viewportPosition.x, 0.05f, 0.95f);
        viewportPosition.y = Mathf.Clamp(viewportPosition.y, 0.1f, 0.9f);
        return Camera.main.ViewportToWorldPoint(viewportPosition);
    }

    /// <summary>
    /// Extension para mantener a la camara limitada a un bounds
    /// </summary>
    /// <param name="position"></param>
    /// <param name="camera"></param>
    /// <returns> El vector dado con las limitaciones recomendadas</returns>
    public static Vector3 ClampOnCameraBounds(this Vector3 position, Camera camera)
    {
        Vector3 viewportPosition = camera.WorldToViewportPoint(position);
        viewportPosition.x = Mathf.Clamp(viewportPosition.x, 0.05f, 0.95f);
        viewportPosition.y = Mathf.Clamp(viewportPosition.y, 0.1f, 0.9f);
        return camera.ViewportToWorldPoint(viewportPosition);
    }

    /// <summary>
    /// Extension para mantener a la camara limitada a un bounds con offset propio
    /// </summary>
    /// <param name="position"></param>
    /// <param name="offset"></param>
    /// <returns> El vector dado con las limitaciones recomendadas</returns>
    public static Vector3 ClampOnCameraBounds(this Vector3 position, Vector2 offset)
    {
        Vector3 viewportPosition = Camera.main.WorldToViewportPoint(position);
        // The offset is a margin per side in viewport units. Example: offset (0.1, 0.2) limits x
        // to 0.1 to 0.9 and y to 0.2 to 0.8.
        viewportPosition.x = Mathf.Clamp(viewportPosition.x, offset.x, 1 - offset.x);
        viewportPosition.y = Mathf.Clamp(viewportPosition.y, offset.y, 1 - offset.y);
        return Camera.main.ViewportToWorldPoint(viewportPosition);
    }
    #endregion

    #region Vector2/3 Extensions

    /// <summary>
    /// Extension para redondear el Vector3
    /// </summary>
    /// <param name="v"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <returns> El vector dado ya redondeado </returns>
    public static Vector3 Round(this Vector3 v, bool x = true, bool y = true, bool z = true)
    {
        // Each flag chooses whether that axis is rounded. Mathf.Round sends halves to the even
        // number, so 2.5 becomes 2 and 3.5 becomes 4.
        return new Vector3
        {
            x = x ? Mathf.Round(v.x) : v.x,
            y = y ? Mathf.Round(v.y) : v.y,
            z = z ? Mathf.Round(v.z) : v.z
        };
    }

    /// <summary>
    /// Extension para volver el Vector3 en modo positivo
    /// </summary>
    /// <param name="v"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="z"></param>
    /// <returns> El vector dado en positivo </returns>
    public static Vector3 Abs(this Vector3 v, bool x = true, bool y = true, bool z = true)
    {
        return new Vector3
        {
            x = x ? Mathf.Abs(v.x) : v.x,
            y = y ? Mathf.Abs(v.y) : v.y,
            z = z ? Mathf.Abs(v.z) : v.z
        };
    }

    /// <summary>
    /// Extension para obtener la direccion hacia otro Vector2
    /// </summary>
    /// <param name="v"></param>
    /// <param name="vector"></param>
    /// <returns> Hacia donde dirigirse </returns>
    public static Vector2 GetDirection(this Vector2 v, Vector2 vector)
    {
        // This is a unit vector from v toward the target. When both points are equal the
        // difference is zero, and normalized returns the zero vector.
        return (vector - v).normalized;
    }


    /// <summary>
    /// Extension para calcular el angulo restante del Vector2
    /// </summary>
    /// <param name="v"></param>
    /// <returns> Angulo convertido en float </returns>
    public static float GetAngle(this Vector2 v)
    {
        // The result is in degrees, counter-clockwise from +x, in the range -180 to 180. Example:
        // (0,1) gives 90 and (-1,0) gives 180.
        return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Extension para redondear el Vector2
    /// </summary>
    /// <param name="v"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns> El vector dado ya redondeado </returns>
    public static Vector2 Round(this Vector2 v, bool x = true, bool y = true)
    {
        // The Vector3 built here converts implicitly to the Vector2 return type, and z is dropped.
        return new Vector3
        {
            x = x ? Mathf.Round(v.x) : v.x,
            y = y ? Mathf.Round(v.y) : v.y
        };
    }

    /// <summary>
    /// Extension para volver el Vector2 en modo positivo
    /// </summary>
    /// <param name="v"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns> El vector dado en positivo </returns>
    public static Vector2 Abs(this Vector2 v, bool x = true, bool y = true)
    {
        return new Vector3
        {
            x = x ? Mathf.Abs(v.x) : v.x,
            y = y ? Mathf.Abs(v.y) : v.y
        };
    }

    #endregion

    #region Float Extensions

    /// <summary>
    /// Convierte con motivos al valor utilizado
    /// </summary>
    /// <param name="value">Valor a utilizar</param>
    /// <param name="min">Valor minimo</param>
    /// <param name="max">Valor mayor</param>
    /// <returns></returns>
    public static float Normalize(this float value, float min, float max)
    {
        // This maps min..max onto 0..1 without clamping. Example: value 15 with range 10..20 gives
        // 0.5, and 25 gives 1.5. When min equals max the division is by zero.
        float v = (value - min) / (max - min);
        float tmin = 0;
        float tmax = 1;
        return tmin + (tmax - tmin) * v;
    }

    /// <summary>
    /// Convierte con motivos al valor utilizado
    /// </summary>
    /// <param name="value">Valor a utilizar</param>
    /// <param name="inMin">Valor minimo de entrada</param>
    /// <param name="inMax">Valor mayor de entrada</param>
    /// <param name="outMin">Valor minimo de salida</param>
    /// <param name="outMax">Valor mayor de salida</param>
    /// <returns></returns>
    public static float Remap(this float value, float inMin, float inMax, float outMin, float outMax)
    {
        // There is no clamping, and an empty input range divides by zero. Example: 5 in 0..10
        // remapped to 100..200 gives 150.
        float v = (value - inMin) / (inMax - inMin);
        return outMin + (outMax - outMin) * v;
    }

    /// <summary>
    /// Realiza un redondeo del valor en base a la cantidad de digitos
    /// </summary>
    /// <param name="value">Valor a modificar</param>
    /// <param name="digits">Cantidad de digitos a utilizar</param>
    /// <returns>Valor preciso con cantidad de digitos</returns>
    public static float Truncate(this float value, int? digits = null)
    {
        // With no digits given, the value keeps one decimal place.
        if (!digits.HasValue)
        {
            double power = Math.Pow(10,1);
            return (float)(Math.Truncate(power * value) / power);
        }
            
        // This cuts toward zero instead of rounding. Example: 3.789 with 2 digits gives 3.78, and
        // -3.789 gives -3.78.
        double digitPower = Math.Pow(10, digits.Value);
        return (float)(Math.Truncate(digitPower * value) / digitPower);
    }
    #endregion
    #region RectTransform Extensions

    /// <summary>
    /// Extension para saber si un RectTransform se encuentra sobre otro
    /// </summary>
    /// <param name="rt"></param>
    /// <param name="rectTransform"></param>
    /// <returns></returns>
    public static bool Overlaps(this RectTransform rt, RectTransform rectTransform)
    {
        return rt.WorldRect().Overlaps(rectTransform.WorldRect());
    }

    /// <summary>
    /// Extension para saber si un RectTransform se encuentra sobre otro, con valor booleano
    /// </summary>
    /// <param name="rt"></param>
    /// <param name="rectTransform"></param>
    /// <param name="allowInverse"></param>
    /// <returns></returns>
    public static bool Overlaps(this RectTransform rt, RectTransform rectTransform, bool allowInverse)
    {
        // With allowInverse, a rect with negative width or height, such as from a negative scale,
        // can still count as overlapping.
        return rt.WorldRect().Overlaps(rectTransform.WorldRect(), allowInverse);
    }

    /// <summary>
    /// Obtiene el Rect actual del RectTransform
    /// </summary>
    /// <param name="rt"></param>
    /// <returns></returns>
    public static Rect WorldRect(this RectTransform rt)
    {
        // This assumes a centred pivot and that sizeDelta equals the drawn size; rotation is
        // ignored. Example: sizeDelta (100,50), scale 2 and position (0,0) give x -100, y -50,
        // width 200, height 100.
        Vector2 delta = rt.sizeDelta;
        float width = delta.x * rt.lossyScale.x;
        float height = delta.y * rt.lossyScale.y;
        Vector3 pos = rt.position;

        return new Rect(pos.x - width / 2f, pos.y - height / 2f, width, height);
    }
    #endregion
    #region Coroutine Extensions
    /// <summary>
    /// Extension para iniciar una corrutina
    /// </summary>
    /// <param name="coroutine">Corrutina a iniciar</param>
    /// <param name="mono">Monocompoenent a utilizar</param>
    /// <returns>Corrutina en funcionamiento!</returns>
    public static Coroutine Start(this IEnumerator coroutine, MonoBehaviour mono)
    {
        // The coroutine belongs to mono and stops when mono's GameObject is disabled or destroyed.
        return mono.StartCoroutine(coroutine);
    }

    /// <summary>
    /// Extension para cancelar una corrutina
    /// </summary>
    /// <param name="coroutine">Corrutina a cancelar</param>
    /// <param name="mono">Monocompoenent a utilizar</param>
    /// <returns>null si se realiza cancelacion, Corrutina con funcionamiento si nada se realiza</returns>
    public static Coroutine Cancel(this Coroutine coroutine, MonoBehaviour mono)
    {
        // A null handle is left alone. The result is null either way, so the caller can assign it
        // back to its field.
        if (coroutine != null)
        {
            mono.StopCoroutine(coroutine);
            return null;
        }
        return null;
    }
    #endregion
    #region LeanTween Extensions

    /// <summary>
    /// Extension para cancelar los LeanTween de un gameObject
    /// </summary>
    /// <param name="value">Valor del id del LeanTween</param>
    /// <param name="mono">Monocomponent con gameObject a cancelar</param>
    /// <returns>null si se realizo la cancelacion o lo que se paso en el parametro</returns>
    public static int? CancelLeanTween(this int? value, MonoBehaviour mono)
    {
        // Only the tween with this id on the object's GameObject is cancelled. The result is null
        // either way, so it can be written back.
        if (value.HasValue)
        {
            LeanTween.cancel(mono.gameObject, value.Value);
            return null;
        }

        return null;
    }

    /// <summary>
    /// Extension para cancelar los LeanTween de un gameObject
    /// </summary>
    /// <param name="value">Valor del id del LeanTween</param>
    /// <param name="go">GameObject a cancelar</param>
    /// <returns>null si se realizo la cancelacion o lo que se paso en el parametro</returns>
    public static int? CancelLeanTween(this int? value, GameObject go)
    {
        if (value.HasValue)
        {
            LeanTween.cancel(go, value.Value);
            return null;
        }

        return null;
    }
    #endregion
    #region GameObject Extensions

    /// <summary>
    /// Extension aguantar si un GameObject tiene un componente adicional
    /// </summary>
    /// <typeparam name="T">Seria el componente que puede o no tener</typeparam>
    /// <param name="go"></param>
    /// <param name="component"></param>
    /// <returns>Retorna el booleano</returns>
    public static bool? TryGetComponentCarefully<T>(this GameObject go, out T component)
    {
        // component stays default on every path that finds nothing.
        component = default;

        // "is null" tests only a true C# null. The result is null for a missing GameObject and
        // false when the component is absent.
        if (go is null)
        {
            return null;
        }

        if (go.TryGetComponent<T>(out component))
        {
            return true;
        }

        return false;
    }
    #endregion
}
