#!/usr/bin/env python3
"""Stand-in for the Google map web services the program asks (geocoding, static maps, street view).

It is not the real service: it answers from the small list of places in places.csv beside it and
draws plain PNG pictures itself.

    /maps/api/geocode/xml?address=a,b,c      the listed places whose names and parts match every
                                             comma-separated part (ZERO_RESULTS when none does)
    /maps/api/geocode/xml?latlng=lat,lng     the listed places nearest to the point (within 50 km)
    /maps/api/staticmap?center=..&size=WxH   a PNG map picture (center: a place or lat,lng)
    /maps/api/streetview?size=WxH&pano=..    a PNG street picture of a panorama
    /maps/api/streetview/metadata?location=..|pano=..   JSON metadata of a panorama (one per place)

Start:  python3 stubs/maps/mapserver.py [--port 8090]   (port 0 takes a free port; the port is
printed on the first line).  Only Python's standard library is used.
"""
import argparse
import csv
import json
import math
import os
import struct
import sys
import zlib
from http.server import HTTPServer, BaseHTTPRequestHandler
from urllib.parse import urlparse, parse_qs
from xml.sax.saxutils import escape

PLACES_FILE = os.path.join(os.path.dirname(os.path.abspath(__file__)), "places.csv")
PANO_HEADINGS = (0, 90, 180, 270)


def load_places(path=PLACES_FILE):
    with open(path, encoding="utf-8") as f:
        rows = [line for line in f if not line.startswith("#")]
    places = list(csv.DictReader(rows, delimiter=";"))
    for i, p in enumerate(places):
        p["lat"] = float(p["latitude"])
        p["lng"] = float(p["longitude"])
        p["pano"] = "pano%03d" % (i + 1)
    return places


def norm(text):
    return " ".join(text.replace("+", " ").split()).casefold()


def terms(place):
    street = (place["street"] + " " + place["number"]).strip()
    values = [place["name"], place["street"], street, place["postcode"], place["city"],
              (place["postcode"] + " " + place["city"]).strip(), place["state"], place["country"]]
    return {norm(v) for v in values if v}


def by_address(places, address):
    parts = [norm(p) for p in address.split(",") if p.strip()]
    if not parts:
        return []
    hits = [p for p in places if all(part in terms(p) for part in parts)]
    # the places that the query describes most completely come first; the others are left out
    def left_open(p):
        return len(terms(p) - set(parts))
    best = min((left_open(p) for p in hits), default=0)
    return [p for p in hits if left_open(p) == best]


def distance_km(lat1, lng1, lat2, lng2):
    r = 6371.0
    p1, p2 = math.radians(lat1), math.radians(lat2)
    dp, dl = p2 - p1, math.radians(lng2 - lng1)
    a = math.sin(dp / 2) ** 2 + math.cos(p1) * math.cos(p2) * math.sin(dl / 2) ** 2
    return 2 * r * math.asin(math.sqrt(a))


def by_point(places, latlng, radius_km=50.0, count=3):
    try:
        lat, lng = (float(v) for v in latlng.split(","))
    except ValueError:
        return []
    near = sorted((distance_km(lat, lng, p["lat"], p["lng"]), p["name"], p) for p in places)
    return [p for d, _, p in near if d <= radius_km][:count]


def formatted(place):
    street = (place["street"] + " " + place["number"]).strip()
    parts = [place["name"]] if place["kind"] != "locality" else []
    parts += [street, (place["postcode"] + " " + place["city"]).strip(), place["country"]]
    seen = []
    for part in parts:
        if part and part not in seen:
            seen.append(part)
    return ", ".join(seen)


def component(value, *types):
    t = "".join("<type>%s</type>" % x for x in types)
    return ("  <address_component><long_name>%s</long_name><short_name>%s</short_name>%s</address_component>\n"
            % (escape(value), escape(value), t))


def geocode_xml(results):
    out = ['<?xml version="1.0" encoding="UTF-8"?>\n<GeocodeResponse>\n']
    out.append(" <status>%s</status>\n" % ("OK" if results else "ZERO_RESULTS"))
    for p in results:
        out.append(" <result>\n")
        if p["kind"] == "locality":
            out.append("  <type>locality</type><type>political</type>\n")
        else:
            out.append("  <type>point_of_interest</type><type>establishment</type>\n")
        out.append("  <formatted_address>%s</formatted_address>\n" % escape(formatted(p)))
        if p["number"]:
            out.append(component(p["number"], "street_number"))
        if p["street"]:
            out.append(component(p["street"], "route"))
        if p["postcode"]:
            out.append(component(p["postcode"], "postal_code"))
        out.append(component(p["city"], "locality", "political"))
        out.append(component(p["state"], "administrative_area_level_1", "political"))
        out.append(component(p["country"], "country", "political"))
        out.append("  <geometry>\n   <location><lat>%.7f</lat><lng>%.7f</lng></location>\n" % (p["lat"], p["lng"]))
        if p["kind"] == "locality":
            out.append("   <location_type>APPROXIMATE</location_type>\n")
            out.append("   <bounds><southwest><lat>%.7f</lat><lng>%.7f</lng></southwest>"
                       "<northeast><lat>%.7f</lat><lng>%.7f</lng></northeast></bounds>\n"
                       % (p["lat"] - 0.08, p["lng"] - 0.12, p["lat"] + 0.08, p["lng"] + 0.12))
        else:
            out.append("   <location_type>ROOFTOP</location_type>\n")
        out.append("  </geometry>\n  <place_id>%s</place_id>\n </result>\n" % p["pano"])
    out.append("</GeocodeResponse>\n")
    return "".join(out)


def png(width, height, pixel):
    """A PNG of width x height; pixel(x, y) gives (r, g, b)."""
    raw = bytearray()
    for y in range(height):
        raw.append(0)
        for x in range(width):
            raw.extend(pixel(x, y))

    def chunk(kind, data):
        body = kind + data
        return struct.pack(">I", len(data)) + body + struct.pack(">I", zlib.crc32(body) & 0xFFFFFFFF)

    header = struct.pack(">IIBBBBB", width, height, 8, 2, 0, 0, 0)
    return (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", header) + chunk(b"IDAT", zlib.compress(bytes(raw), 9))
            + chunk(b"IEND", b""))


def size_of(query, default=(175, 175)):
    try:
        w, h = (int(v) for v in query.get("size", [""])[0].lower().split("x"))
        return max(1, min(w, 640)), max(1, min(h, 640))
    except ValueError:
        return default


def map_picture(width, height, maptype, seed):
    background = {"satellite": (70, 110, 60), "hybrid": (90, 120, 70)}.get(maptype, (236, 230, 214))
    road = (250, 250, 250) if maptype == "roadmap" else (230, 210, 120)
    step = 20 + seed % 13
    cx, cy = width // 2, height // 2

    def pixel(x, y):
        if (x - cx) ** 2 + (y - cy) ** 2 <= 36:
            return (220, 30, 30)
        if (x + seed) % step < 3 or (y + seed // 3) % (step + 7) < 3:
            return road
        return background
    return png(width, height, pixel)


def street_picture(width, height, heading, seed):
    horizon = height * 3 // 5
    left = (width * ((heading // 90) + seed) // 5) % width
    right = left + width // 3

    def pixel(x, y):
        if y < horizon:
            if left <= x <= right and y > height // 4:
                return (170, 120, 90)
            return (150, 200, 240)
        return (120, 120, 120)
    return png(width, height, pixel)


class Handler(BaseHTTPRequestHandler):
    places = []

    def send(self, body, content_type):
        data = body.encode("utf-8") if isinstance(body, str) else body
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def place_of(self, text):
        hits = by_address(self.places, text) or by_point(self.places, text, radius_km=1.0, count=1)
        return hits[0] if hits else None

    def do_GET(self):
        url = urlparse(self.path)
        query = parse_qs(url.query)
        first = lambda name: query.get(name, [""])[0]
        if url.path == "/maps/api/geocode/xml":
            if "latlng" in query:
                return self.send(geocode_xml(by_point(self.places, first("latlng"))), "application/xml; charset=UTF-8")
            return self.send(geocode_xml(by_address(self.places, first("address"))), "application/xml; charset=UTF-8")
        if url.path == "/maps/api/staticmap":
            w, h = size_of(query)
            place = self.place_of(first("center"))
            seed = sum(map(ord, first("center")))
            return self.send(map_picture(w, h, first("maptype") or "roadmap", seed if place is None else sum(map(ord, place["pano"]))), "image/png")
        if url.path == "/maps/api/streetview/metadata":
            pano = first("pano")
            place = next((p for p in self.places if p["pano"] == pano), None) if pano else self.place_of(first("location"))
            heading = first("heading")
            if place is None or (heading and int(float(heading)) % 360 not in PANO_HEADINGS):
                return self.send(json.dumps({"status": "ZERO_RESULTS"}), "application/json; charset=UTF-8")
            return self.send(json.dumps({"status": "OK", "pano_id": place["pano"], "date": "2024-05",
                                         "copyright": "stand-in", "location": {"lat": str(place["lat"]), "lng": str(place["lng"])}}),
                             "application/json; charset=UTF-8")
        if url.path == "/maps/api/streetview":
            w, h = size_of(query)
            pano = first("pano") or first("location")
            heading = int(float(first("heading") or 0))
            return self.send(street_picture(w, h, heading, sum(map(ord, pano))), "image/png")
        self.send_error(404)

    def log_message(self, fmt, *args):
        sys.stderr.write("mapserver: " + (fmt % args) + "\n")


def main():
    parser = argparse.ArgumentParser(description="stand-in for the map web services")
    parser.add_argument("--port", type=int, default=8090)
    parser.add_argument("--places", default=PLACES_FILE)
    args = parser.parse_args()
    Handler.places = load_places(args.places)
    server = HTTPServer(("127.0.0.1", args.port), Handler)
    print(server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
