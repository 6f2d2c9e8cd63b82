#!/usr/bin/env python3
# Stand-in for the weatherapi.com forecast service, which can't be reached from here.
# A loopback HTTP server answering GET <base>/forecast.json?key=...&q=...&days=N[&lang=..]
# as WeatherApi (Core) sends it, with the JSON fields that WeatherApi's response classes and
# the Speed Dial read. Point ZaldeRix at it with ZALDERIX_WEATHER_URL=<the printed address>.
#
#   python3 weather_server.py [--port N]     (0 or none: a free port)
# On start it prints one line, the base address, e.g. "http://127.0.0.1:41234/v1", and flushes.
#
# The forecast is computed from the request, the same for the same location and date (UTC):
#   n(date) = int(first 8 hex digits of SHA-256(UTF-8 of q.strip().lower() + "|" + "yyyy-mm-dd"), 16)
#   maxtemp_c = n % 36 - 5;  mintemp_c = maxtemp_c - (3 + (n >> 8) % 8)
#   condition = CONDITIONS[(n >> 16) % 10];  chance of rain/snow = 40 + (n >> 20) % 60 for a
#   rainy/snowy condition, else 0;  humidity = 30 + (n >> 24) % 60;  wind_kph = (n >> 4) % 40
#   Fahrenheit = round(c * 9 / 5 + 32, 1); current temp_c = (maxtemp_c + mintemp_c) / 2 of today,
#   feelslike_c = round(temp_c - wind_kph / 10, 1); the other fields likewise from n (forecast()).
# location.name is q as asked; tz_id is "UTC" and localtime is the UTC time now.
# Errors, as the service gives them: no key -> 401 (code 1002), no q -> 400 (code 1003),
# another path -> 404. lang is accepted; texts stay in English.

import argparse
import hashlib
import json
import sys
from datetime import datetime, timedelta, timezone
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

CONDITIONS = [
    (1000, "Sunny", None),
    (1003, "Partly cloudy", None),
    (1006, "Cloudy", None),
    (1009, "Overcast", None),
    (1030, "Mist", None),
    (1063, "Patchy rain possible", "rain"),
    (1183, "Light rain", "rain"),
    (1195, "Heavy rain", "rain"),
    (1213, "Light snow", "snow"),
    (1087, "Thundery outbreaks possible", "rain"),
]
WIND_DIRECTIONS = ["N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE",
                   "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW"]


def seed(location, date_text):
    digest = hashlib.sha256((location.strip().lower() + "|" + date_text).encode("utf-8")).hexdigest()
    return int(digest[:8], 16)


def fahrenheit(celsius):
    return round(celsius * 9 / 5 + 32, 1)


def clock(hour, minute):
    return "%02d:%02d %s" % ((hour - 1) % 12 + 1, minute, "AM" if hour < 12 else "PM")


def forecast_day(location, date):
    date_text = date.strftime("%Y-%m-%d")
    n = seed(location, date_text)
    max_c = n % 36 - 5
    min_c = max_c - (3 + (n >> 8) % 8)
    code, text, precipitation = CONDITIONS[(n >> 16) % len(CONDITIONS)]
    chance = 40 + (n >> 20) % 60
    return {
        "date": date_text,
        "day": {
            "maxtemp_c": float(max_c),
            "maxtemp_f": fahrenheit(max_c),
            "mintemp_c": float(min_c),
            "mintemp_f": fahrenheit(min_c),
            "condition": {"text": text, "code": code},
            "daily_chance_of_rain": chance if precipitation == "rain" else 0,
            "daily_chance_of_snow": chance if precipitation == "snow" else 0,
        },
        "astro": {
            "sunrise": clock(5 + n % 3, (n >> 3) % 60),
            "sunset": clock(17 + (n >> 5) % 4, (n >> 9) % 60),
            "moonrise": clock((n >> 13) % 24, (n >> 11) % 60),
            "moonset": clock((n >> 17) % 24, (n >> 19) % 60),
        },
    }


def forecast(location, days):
    now = datetime.now(timezone.utc)
    forecast_days = [forecast_day(location, now.date() + timedelta(days=index)) for index in range(days)]
    today = forecast_days[0]["day"]
    n = seed(location, forecast_days[0]["date"])
    temp_c = (today["maxtemp_c"] + today["mintemp_c"]) / 2
    wind_kph = float((n >> 4) % 40)
    feels_c = round(temp_c - wind_kph / 10, 1)
    return {
        "location": {
            "name": location.strip(),
            "country": "Standin",
            "tz_id": "UTC",
            "localtime": now.strftime("%Y-%m-%d %H:%M"),
        },
        "current": {
            "temp_c": temp_c,
            "temp_f": fahrenheit(temp_c),
            "feelslike_c": feels_c,
            "feelslike_f": fahrenheit(feels_c),
            "condition": dict(today["condition"]),
            "humidity": 30 + (n >> 24) % 60,
            "wind_kph": wind_kph,
            "wind_mph": round(wind_kph / 1.609, 1),
            "wind_dir": WIND_DIRECTIONS[(n >> 6) % 16],
            "uv": float((n >> 10) % 11),
            "is_day": 1 if 6 <= now.hour < 18 else 0,
        },
        "forecast": {"forecastday": forecast_days},
    }


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        query = parse_qs(url.query)
        if not url.path.endswith("/forecast.json"):
            self.reply(404, {"error": {"code": 1005, "message": "API request url is invalid."}})
            return
        key = query.get("key", [""])[0].strip()
        if not key:
            self.reply(401, {"error": {"code": 1002, "message": "API key is invalid or not provided."}})
            return
        location = query.get("q", [""])[0]
        if not location.strip():
            self.reply(400, {"error": {"code": 1003, "message": "Parameter q is missing."}})
            return
        try:
            days = min(max(int(query.get("days", ["1"])[0]), 1), 14)
        except ValueError:
            days = 1
        self.reply(200, forecast(location, days))

    def reply(self, status, body):
        data = json.dumps(body).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        sys.stderr.write("weather stand-in: " + (format % args) + "\n")


def main():
    parser = argparse.ArgumentParser(description="Loopback stand-in for the weatherapi.com forecast service.")
    parser.add_argument("--port", type=int, default=0, help="port to listen on (0: a free one)")
    arguments = parser.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", arguments.port), Handler)
    print("http://127.0.0.1:%d/v1" % server.server_address[1], flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
